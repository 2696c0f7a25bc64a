/*
 * Main controller that owns the models, keyed by semiring kind, and registers the view as observer
 * of each one. It answers the view's data-request events by looking up the model for e.semi and
 * casting it to the interface that serves the request. It runs class-name checks across all
 * models, where a model's checkClassname returns true when the name is free. It also saves the
 * whole model dictionary to a binary file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Generator_2._0
{
    public class Controller : IController
    {
        private IView view;
        public Dictionary<string, DataModel> models;

        /// <summary>
        /// The view must also implement IModelObserver; otherwise the cast when attaching throws
        /// InvalidCastException.
        /// </summary>
        public Controller(Dictionary<String, DataModel>models, IView v)
        {
            view = v;
            this.models = models;
            view.setController(this);

            foreach (string type in models.Keys)
            {
                models[type].attach((IModelObserver)view);
            }
             
            view.getDataList += new ViewHandler0<IView>(getDataList);
            view.getDataDict += new ViewHandlerDict<IView>(getDataDict);
            view.getDataDictList += new ViewHandlerDictList<IView>(getDataDictList);
            view.getBool += new ViewHandlerBool<IView>(getBool);
        }

        /// <summary>
        /// The model for e.semi must implement IModel3, as DataModelExd2 does, or the cast throws.
        /// </summary>
        bool getBool(IView sender, ViewEventArgs e)
        {
            return ((IModel3)getModel(e.semi)).getBool(e.semi,e.name);
        }

        Dictionary<string, List<string>> getDataDictList(IView sender, ViewEventArgs e)
        {
            return ((IModel3)getModel(e.semi)).getDataDictList(e.semi, e.name);
        }
        Dictionary<string, string> getDataDict(IView sender, ViewEventArgs e)
        {
            // For Constants.ASR the event must be a ViewEventUpdateDataFree. Its method_info is
            // passed as the type argument, which DataModelExd2.getDataDict matches against
            // "methods" or "optional".
            if (e.semi == Constants.ASR)
            {
                return ((DataModelExd2)getModel(Constants.ASR)).getDataDict(((ViewEventUpdateDataFree)e).method_info, e.name);
            }
            // Other kinds need an IModel2 model such as DataModelExd.
            return ((IModel2)getModel(e.semi)).getDataDict(e.semi, e.name);
            
        }

        public List<string> getDataList(IView sender, ViewEventArgs e)
        {
            return getModel(e.semi).getDataList(e.semi, e.name);
        }

        /// <summary>
        /// Replaces the models by those read from a file; the view is attached to them again,
        /// since a model does not keep its observer when serialized.
        /// </summary>
        public void setModels(Dictionary<string, DataModel> models)
        {
            this.models = models;
            foreach (string type in models.Keys)
            {
                models[type].attach((IModelObserver)view);
            }
        }

        /// <summary>
        /// An unknown typename throws KeyNotFoundException.
        /// </summary>
        public DataModel getModel(string typename)
        {
            return models[typename];
        }

        /// <summary>
        /// Returns the key of a model that holds classname, or "" when none does. Every model is
        /// visited, so when several hold the name, the last one in enumeration order is returned.
        /// </summary>
        public string getModelbyClassname(string classname)
        {
            string modulename = "";
            bool b = true;
            foreach (KeyValuePair<string, DataModel> entry in models)
            {
                b = entry.Value.checkClassname(classname);
                if (!b)
                {
                    modulename = entry.Key;
                }
            }
            return modulename;
        }
        public bool checkClassname(string name, string type)
        {
            bool b = models[type].checkClassname(name);
            return b;
        }
        /// <summary>
        /// True only if no model holds the name; the loop stops at the first holder.
        /// </summary>
        public bool checkAllClassname(string name)
        {
            bool b = true;
            foreach (KeyValuePair<string, DataModel> entry in models)
            {
                b = entry.Value.checkClassname(name);
                if (b == false)
                {
                    return b;
                }
            }
            return b;
        }
        /// <summary>
        /// Deletes the name from every model that holds it, not just the first.
        /// </summary>
        public void deletedata(string name)
        {
            
            foreach (KeyValuePair<string, DataModel> entry in models)
            {
                if (!entry.Value.checkClassname(name))
                {
                    models[entry.Key].deleteData(name);
                }
            }
        }

        /// <summary>
        /// Like checkAllClassname, but skips the model under type, so a name held only by that
        /// model still counts as free.
        /// </summary>
        public bool checkOtherClassname(string name, string type)
        {
            bool b = true;
            foreach (KeyValuePair<string, DataModel> entry in models)
            {
                if (entry.Key != type)
                {
                    b = entry.Value.checkClassname(name);
                    if (b == false)
                    {
                        return b;
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// Writes to filename plus ".bin", overwriting any existing file; serialization errors are
        /// passed on to the caller and may leave a partial or empty file.
        /// </summary>
        public void saveState(string filename)
        {
            System.Runtime.Serialization.IFormatter formatter =
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            Stream stream = new FileStream(filename + ".bin",
                                     FileMode.Create, FileAccess.Write, FileShare.None);

            // Closing in the catch releases the file handle before the exception is rethrown.
            try
            {
                formatter.Serialize(stream, models);
            }
            catch
            {
                stream.Close();
                throw;
            }
            stream.Close();
        }
    }
}
