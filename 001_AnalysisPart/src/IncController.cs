/*
 * Connects a view to a set of models keyed by type name, and passes each view event to the model
 * whose key the event carries. The constructor registers the controller with the view, makes the
 * view an observer of every model, and wires six view events to handlers. Each handler finds its
 * model through getTypeModel and shows any exception in a message box instead of rethrowing it.
 * Creating a PreorderModel or BDDModel triggers an autosave, which writes a list of used type
 * names and serializes the whole model dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Analysis_Part
{
    public class IncController : IController
    {
        //has to be of type view to get access to the view events

        private IView view;
        /// <summary>
        /// Keys are type names such as "PreorderModel". SaveData resolves them as types in the
        /// Analysis_Part namespace, and every handler looks models up by the key the view sends.
        /// </summary>
        private Dictionary<string, IModel> models;

        public IncController(IView v, Dictionary<string, IModel> models)
        {
            view = v;

            this.models = models;

            // The view must implement IModelObserver, or the cast in the loop below throws before
            // any event is wired.
            view.SetController(this);

            foreach (string t in models.Keys)
                models[t].attach((IModelObserver)view);

            view.Create += view_create; //fill matrix
            view.NewImage += update_image;
            view.LoadAndCompute += LoadAndCompute;
            view.Remove += remove_Matrix;
            view.LoadPreorder += load_Preorder;
            view.StopComputation += stop_Computation;
        }

        public void stop_Computation(IView sender, ViewEvent_Selection e)
        {
            // Both an unknown key and a model that is not an IModel_Extension end up in the catch,
            // since neither the lookup nor the cast is checked first.
            try {
                ((IModel_Extension)getTypeModel(e.semi)).stop_Computation();
            } catch
            {
                MessageBox.Show("Exception in AbortComputation");
            }
        }


        public void remove_Matrix(IView sender, ViewEvent_Selection e)
        {
            try
            {
                ((IModel_Extension)getTypeModel(e.semi)).removeMatrix(e.name, e.semi, e.matrix_form);
            } catch { MessageBox.Show("Exception in RemoveMatrix!"); }
        }

        public void update_image(IView sender, ViewEvent_Selection e)
        {
            try
            {
                ((IModel_Extension)getTypeModel(e.semi)).updateImage(e.name, e.semi, e.viz , e.matrix_form);
            }catch { MessageBox.Show("Exception in UpdateImage!"); }
        }

        /// <summary>
        /// The view is attached to the new models, but nothing detaches it from the previous ones.
        /// </summary>
        public void setModels(Dictionary<string, IModel> models)
        {
            this.models = models;

            foreach (string t in models.Keys)
                models[t].attach((IModelObserver)view);
        }

        public Dictionary<string, IModel> getModels()
        {
            return models;
        }

        public void LoadAndCompute(IView sender, ViewEvent_Algorithms e)
        {
            try {
                getTypeModel(e.semi).LoadAndCompute(e.name, e.semi, e.matrix_form, e.complete, e.optimized, e.cts, e.upto, e.threshold, e.t);
        } catch {
                MessageBox.Show("Semiring or matrix not available! Or some exception happened during computation!");
            }
        }


        public void load_Preorder(IView sender, ViewEvent_Selection e)
        {
            try
            {
                // Loads with matrix form 0, every flag false and a last argument of 0u. On
                // failure, the input box is disabled and the selection cleared, so the missing
                // object does not stay selected.
                getTypeModel(e.semi).LoadAndCompute(e.name, e.semi, 0, false, false, false, false, false, 0u);
            }catch
            {
                MessageBox.Show("Object not available!");
                view.DisableMatrixInputBox();
                view.RemoveSelection();
                
            }
        }

        public void view_create(IView v, ViewEvent_CreateMatrix e)
        {
            try
            {
                getTypeModel(e.type).create(e.type, e.input, e.alphabet, e.name, e.r, e.c,e.viz,e.matrix_form);
                // Only these two kinds trigger the autosave, which rewrites autosave.bin and the
                // session list after each creation.
                if(e.type == "PreorderModel" || e.type == "BDDModel")
                    SaveData("autosave");
            }
            catch (System.Exception ex) {
                MessageBox.Show("Semiring not available! (in view_create)");
                MessageBox.Show(ex.ToString());
            } 
        }

        public void SaveData(string filename)
        {

            //SAVE DIRECTIONARY TO BINARY FILE

            List<string> rp = new List<string>();


            // Only models that report at least one name from getNames(-1) are listed, plus
            // PreorderModel in any case, one key per line, each followed by the namespace types
            // its fields use. For example, a model with two names adds its key and its field
            // types, while an empty one adds nothing.
            if (filename == "autosave") //should only save the ones that have been created not the ones that are left empty
            {
                string nodelete = "";
                foreach (string t in models.Keys)
                {
                    if (models[t].getNames(-1).Count > 0 || t == "PreorderModel")
                    {
                        nodelete += t + "\n";
                        System.Type type = System.Type.GetType("Analysis_Part." + t);
                        GetAllBaseTypesUsed(type, ref nodelete);
                    }
                    else
                    {
                        rp.Add(t);
                    }
                }

                System.IO.File.WriteAllText("config_lastsession_save.txt", nodelete);
            }

            //this removes the .bin extension if exists
            if (filename.EndsWith(".bin"))
            {
                // Strips the trailing ".bin"; a name with ".bin" elsewhere is kept whole. Then
                // ".bin" is appended again, so "s.bin" and "s" write the same file.
                filename = filename.Substring(0, filename.Length - 4);
            }

            System.Runtime.Serialization.IFormatter formatter =
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.Stream stream = new System.IO.FileStream(filename + ".bin",
                                     System.IO.FileMode.Create,
                                     System.IO.FileAccess.Write, System.IO.FileShare.None);
            try
            {
                // The entire dictionary is serialized, including models left out of the session
                // list.
                formatter.Serialize(stream, models);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            stream.Close();
        }

        /// <summary>
        /// Walks the non-public instance fields of t. Each field type from the Analysis_Part
        /// namespace is appended with the prefix removed, then searched in turn. A type reached
        /// through two fields is listed twice.
        /// </summary>
        private void GetAllBaseTypesUsed(System.Type t, ref string nodelete)
        {
            var fieldInfos = t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < fieldInfos.Length; i++)
            {
               string s = fieldInfos[i].FieldType.FullName.Replace("Analysis_Part.", string.Empty);
               if (fieldInfos[i].FieldType.FullName.Contains("Analysis_Part."))
                {     
                        nodelete += s + "\n";
                        GetAllBaseTypesUsed(fieldInfos[i].FieldType, ref nodelete);
                }
            }
        }

        /// <summary>
        /// Gathers the names each model reports for matrix_form, skipping PreorderModel and
        /// BDDModel.
        /// </summary>
        public List<string> models_forwards(int matrix_form)
        {
            List<string> l = new List<string>();

            foreach (string t in models.Keys)
                for (int i = 0; i < models[t].getNames(matrix_form).Count; i++)
                    if (t != "PreorderModel" && t != "BDDModel") //do not need this
                        l.Add(models[t].getNames(matrix_form)[i]);

            return l;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown key, which each calling handler catches.
        /// </summary>
        public IModel getTypeModel(string t)
        {
            return models[t];
        }
    }
}
