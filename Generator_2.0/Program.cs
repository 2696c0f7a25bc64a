/*
 * Starts the generator: fixes the thread culture, builds one data model per template keyed by
 * template name, and replaces that map with the one in autosave.bin when the file can be read. It
 * then wires two controllers and a top-level controller to the main form and runs it.
 * Deserialization goes through AutosaveBinder, which rejects every type outside a fixed set.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Generator_2._0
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
                // An assembly-qualified name that cannot be resolved gives null and is rejected
                // like a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in saved file: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type and generics by every argument, then by
                // their definition. For example, Dictionary<string, DataModel> passes: string is
                // listed, DataModel is in this assembly and Dictionary<,> is in
                // System.Collections.Generic.
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                        if (!IsAllowed(arg)) return false;
                    type = type.GetGenericTypeDefinition();
                }
                // Any non-delegate type of this assembly is accepted.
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
            // With the invariant culture, numbers formatted and parsed on this thread use '.' as
            // the decimal separator whatever the system settings.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

            // Initializing the Backends
            DataModelExd2 BackendSemiring = new DataModelExd2();
            DataModel BackendDP = new DataModel();
            DataModelExd BackendFr = new DataModelExd();
            DataModelExd BackendLat = new DataModelExd();

            // Start with an empty dictionary
            Dictionary<string, DataModel> dic = new Dictionary<string, DataModel>();
            // The keys are the template names the panels send with their saves, such as
            // "Lattice-based".
            dic.Add("Arbitrary Semiring", BackendSemiring);
            dic.Add("Direct Product", BackendDP);
            dic.Add("Field-OfFraction", BackendFr);
            dic.Add("Lattice-based", BackendLat);

            //Deserialize if autosave.bin exist
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AutosaveBinder();
            try
            {
                // A missing or unreadable file makes the constructor throw, the outer catch
                // handles it, and the fresh models stay in use.
                Stream stream = new FileStream("autosave.bin", FileMode.Open, FileAccess.Read, FileShare.Read);
                // Bad content or a rejected type leaves dic as built above, and the stream is
                // still closed.
                try { dic = (Dictionary<string, DataModel>)formatter.Deserialize(stream); }
                catch { }
                stream.Close();
            }
            catch { }

            //Initializing the Controllers
            Controller1 Controller1 = new Controller1(BackendSemiring);
            Controller2 Controller2 = new Controller2(BackendSemiring);

            // adding them to the form, including a controller
            Application.EnableVisualStyles();
            // This call has to come before the first window is created, so it precedes
            // constructing Form1.
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 form1 = new Form1(Controller1, Controller2);
            IController controller = new Controller(dic, form1);
            Controller1.setController(controller);
            Controller2.setController(controller);
            // The controllers were built on BackendSemiring, but here they get whatever the
            // Controller returns for "Arbitrary Semiring". The cast needs that entry to be a
            // DataModelExd2.
            Controller1.setModel((DataModelExd2)((Controller)controller).getModel("Arbitrary Semiring"));
            Controller2.setModel((DataModelExd2)((Controller)controller).getModel("Arbitrary Semiring"));

            // the application should start with the view
            Application.Run(form1);
            
        }
    }
}
