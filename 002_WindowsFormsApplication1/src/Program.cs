using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Analysis_Part
{
    static class Program
    {
        /// <summary>
        /// Restricts the types that may be read back from the autosave file and from the files the user opens.
        /// </summary>
        internal sealed class AutosaveBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in saved file: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                        if (!IsAllowed(arg)) return false;
                    type = type.GetGenericTypeDefinition();
                }
                if (type.Assembly == typeof(Program).Assembly) return !typeof(Delegate).IsAssignableFrom(type);
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(Nullable<>) || type.Namespace == "System.Collections.Generic"
                    || type.Namespace == "System.Collections";
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            // One model for the preorders, its constructor sets the singleton
            Dictionary<string, IModel> models = new Dictionary<string, IModel>();
            models.Add("PreorderModel", new PreorderModel());
            models.Add("BDDModel", new BDDModel());

            // One DataManager per semiring class in the config files, since the generator adds
            // classes there; "name-FiniteLattice" and "name-LatticeBasedOnBDD" entries share one model
            List<string> semirings = new List<string>();
            semirings.Add("FiniteLattice");
            semirings.Add("LatticeBasedOnBDD");
            foreach (string filename in new string[] { "config_main.txt", "config_ASR.txt", "config_DP.txt", "config_field.txt" })
            {
                foreach (string signature in File.ReadAllLines(filename))
                {
                    if (signature.Length == 0) continue;
                    string name = signature.Substring(1, signature.Length - 2);
                    if (name.EndsWith("-FiniteLattice")) name = "FiniteLattice";
                    if (name.EndsWith("-LatticeBasedOnBDD")) name = "LatticeBasedOnBDD";
                    semirings.Add(name);
                }
            }
            foreach (string name in semirings)
            {
                Type type = Type.GetType("Analysis_Part." + name);
                if (type != null && !models.ContainsKey(name))
                    models.Add(name, (IModel)Activator.CreateInstance(typeof(DataManager<>).MakeGenericType(type)));
            }

            //Deserialize if autosave.bin exist, its models replace the fresh ones
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AutosaveBinder();
            try
            {
                Stream stream = new FileStream("autosave.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    Dictionary<string, IModel> saved = (Dictionary<string, IModel>)formatter.Deserialize(stream);
                    foreach (KeyValuePair<string, IModel> model in saved) models[model.Key] = model.Value;
                    PreorderModel.setInstance((PreorderModel)models["PreorderModel"]);
                    BDDModel.setInstance((BDDModel)models["BDDModel"]);
                }
                catch { }
                stream.Close();
            }
            catch { }

            // the blank picture the view shows until a matrix's graph is drawn
            File.Copy("no_viz.png", "test_gviz.png", true);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form2 view = new Form2();
            new IncController(view, models);
            view.updateAfterFileloaded();
            // the preorders come back from config_P_FL.txt unless autosave.bin held them
            if (PreorderModel.getInstance.names.Count == 0) view.autosavePM();

            // the application should start with the view
            Application.Run(view);
        }
    }
}
