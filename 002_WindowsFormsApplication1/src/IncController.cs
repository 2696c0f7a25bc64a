/*
 * Connects a view to a dictionary of models keyed by type name. The constructor registers the
 * controller with the view, attaches the view as observer to every model and subscribes to the
 * view's five requests. Each request handler picks a model by the type name carried in the event,
 * forwards the call and turns any exception into a message box. save_data binary-serializes the
 * whole dictionary and, for autosave, also writes session config files; models_forwards collects
 * name lists for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Analysis_Part
{
    public class IncController : IController
    {
        private IView view;
        /// <summary>
        /// Keys are type names such as "PreorderModel"; handlers reach models through getTypeModel.
        /// </summary>
        private Dictionary<string, IModel> models;

        public IncController(IView v, Dictionary<string,IModel> models)
        {
            view = v;
            this.models = models;
            view.setController(this);
            foreach (string s in models.Keys) {
                // The view must implement IModelObserver, or this cast throws.
                models[s].attach((IModelObserver)view);
            }
            view.create += new ViewHandler_Creation<IView>(view_create);
            view.newImage += new ViewHandler_Selection<IView>(update_image);
            view.load_and_compute += new ViewHandler_Algorithms<IView>(load_and_compute);
            view.remove += new ViewHandler_Selection<IView>(remove_Matrix);
            view.load_preorder += new ViewHandler_Selection<IView>(load_Preorder);
        }
        /// <summary>
        /// e.semi selects the model; the catch covers an unknown key and any exception raised
        /// inside removeMatrix, and all of them show the same message.
        /// </summary>
        public void remove_Matrix(IView sender, ViewEvent_Selection e)
        {
            try { 
            ((IModel_Extension)getTypeModel(e.semi)).removeMatrix(e.name, e.semi, e.matrix_form);
            }
            catch { System.Windows.Forms.MessageBox.Show("Semiring not available! (in remove_matrix)"); }
        }
        /// <summary>
        /// Same lookup and error handling as remove_Matrix, forwarding to updateImage.
        /// </summary>
        public void update_image(IView sender, ViewEvent_Selection e)
        {
            try
            {
                ((IModel_Extension)getTypeModel(e.semi)).updateImage(e.name, e.semi, e.viz, e.matrix_form);
            }
            catch
            { 
                System.Windows.Forms.MessageBox.Show("Semiring not available! (in update_image)");
            }
        }
        /// <summary>
        /// Replaces the dictionary and attaches the view to each model again; DataManager events
        /// are not serialized, so a deserialized DataManager reaches the view only after this.
        /// </summary>
        public void setModels(Dictionary<string, IModel> models) { 
            this.models = models;
            foreach (string s in models.Keys) { 
                models[s].attach((IModelObserver)view);
            }
        }
        public Dictionary<string, IModel>  getModels() { 
            return models;
        }
        /// <summary>
        /// Any exception in the computation itself, not only a missing model, ends in the same
        /// message, and no result is shown.
        /// </summary>
        public void load_and_compute(IView sender, ViewEvent_Algorithms e)
        {
            try
            {
                getTypeModel(e.semi).load_and_compute(e.name, e.semi, e.matrix_form, e.complete, e.optimized, e.cts, e.upto, e.threshold, e.t);
            }
            catch { 
                System.Windows.Forms.MessageBox.Show("Semiring not available! (in list_selected)");
            }
        }
        public void load_Preorder(IView sender, ViewEvent_Selection e) {
            try{ 
                // Runs the default path: form 0 with complete, optimization, cts, upto and
                // threshold all off, which in DataManager means the threaded AlgorithmB.
                getTypeModel(e.semi).load_and_compute(e.name, e.semi, 0, false, false, false, false, false, 0u);
            }catch{
                System.Windows.Forms.MessageBox.Show("Preorder not available!");
            }
        }
        public void view_create(IView v, ViewEvent_CreateMatrix e)
        {
            try
            {
                // The model is chosen by e.type, while the other handlers use e.semi.
                getTypeModel(e.type).create(e.type, e.input, e.alphabet, e.name, e.r, e.c, e.viz, e.matrix_form);
                // Only creating a preorder or a BDD lattice triggers the autosave.
                if (e.type == "PreorderModel" || e.type == "BDDModel") {
                    save_data("autosave");
                }

            }
            catch (Exception exc)
            {
                // Shows the generic message first, then the full exception text.
                System.Windows.Forms.MessageBox.Show("Semiring not available! (in view_create)");
                System.Windows.Forms.MessageBox.Show(exc.ToString());
            }
        }
        /// <summary>
        /// With "autosave", this also writes the list of stored type names and their private field
        /// types to the config file, and the preorders to config_P_FL.txt, which the start reads back.
        /// </summary>
        public void save_data(string filename)
        {
            List<string> autosave_notSave = new List<string>();
            // Only models whose getNames(-1) is non-empty, or PreorderModel, are listed; each
            // listed name is followed by the type names of that class's non-public instance fields
            // with the namespace prefix removed.
            if (filename == "autosave")
            {
                string all_sr_types = "";
                foreach (string str in models.Keys) {
                    if (models[str].getNames(-1).Count > 0 || str == "PreorderModel")
                    {
                        all_sr_types += str + "\n";
                        Type type = Type.GetType("Analysis_Part."+str);
                        System.Reflection.FieldInfo[] fieldInfo = type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        for (int i = 0; i < fieldInfo.Length; i++)
                        {
                            string type_name = fieldInfo[i].FieldType.FullName.Replace("Analysis_Part.", String.Empty);
                            all_sr_types += type_name + "\n";
                        }
                    }
                    else { autosave_notSave.Add(str); }
                }
                File.WriteAllText("config_lastsession_save.txt", all_sr_types);
                // PreorderModel.getInstance supplies the preorder text saved alongside.
                File.WriteAllText("config_P_FL.txt", PreorderModel.getInstance.save_currentStateofData());
            }
            // A ".bin" suffix is cut off and added back, so "x.bin" and "x" write the same file.
            if (filename.EndsWith(".bin")) {
                filename = filename.Substring(0, filename.Length - 4);
            }
            // Every call, autosave or not, serializes the full model dictionary; "autosave" ends
            // up in autosave.bin.
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            Stream stream = new FileStream(filename+".bin", FileMode.Create, FileAccess.Write, FileShare.None);
            // A serialization error is shown, and the stream is still closed below.
            try
            {
                formatter.Serialize(stream, models);
            }
            catch(Exception e) {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
             stream.Close();
        }
        /// <summary>
        /// Collects names for the given form from every model except PreorderModel and BDDModel,
        /// calling getNames again for each index; for DataManager, form 0 or 1 yields name/type
        /// pairs.
        /// </summary>
        public List<string> models_forwards(int matrix_form) { 
            List<string> names = new List<string>();
            foreach (string s in models.Keys) {
                for (int j = 0; j < models[s].getNames(matrix_form).Count(); j++) { 
                    if(s != "PreorderModel" && s != "BDDModel")names.Add(models[s].getNames(matrix_form)[j]);
                }
            }
            return names;
        }
        public IModel getTypeModel(string t) {
            // An unknown key throws KeyNotFoundException from the indexer, which every caller
            // catches.
            return models[t];
        }
    }
}
