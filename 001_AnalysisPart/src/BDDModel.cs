using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Analysis_Part
{
    /// <summary>
    /// Keeps the BDD based finite lattices by name, as the PreorderModel keeps the preorders: the features and
    /// upgrade features the user typed. loadBDD sets them into the static state of LatticeBasedOnBDD, which
    /// Form2 and the generated classes do before they use a lattice.
    /// </summary>
    [Serializable]
    public class BDDModel : IModel
    {
        //singleton
        static BDDModel instance;
        public List<string> names;
        // features and upgrade features of each lattice
        public Dictionary<string, string[]> lattices;
        [field: NonSerialized]
        public event ModelHandler1<BDDModel> changed;

        public BDDModel()
        {
            instance = this;
            this.lattices = new Dictionary<string, string[]>();
            this.names = new List<string>();
        }

        public static void setInstance(BDDModel mod)
        {
            instance = mod;
        }

        public static BDDModel getInstance
        {
            get { return instance; }
        }

        public List<string> getNames(int matrix_form)
        {
            return this.names;
        }

        public void attach(IModelObserver imo)
        {
            this.changed += new ModelHandler1<BDDModel>(imo.viewListchanged);
        }

        // input holds the features and the upgrade features
        public void create(string t, string[] input, string[] notused, string name, int r, int c, bool viz, int matrix_form)
        {
            if (this.names.Contains(name)) { MessageBox.Show("Name of structure already exists!"); return; }
            names.Add(name);
            lattices.Add(name, input);
            changed(this, new ModelEventArgs1("LatticeBasedOnBDD"));

            //add a structure with this name to the config_ASR file and copy it to the generator folder
            string text = System.IO.File.ReadAllText(@"config_ASR.txt");
            if (text.LastIndexOf("#" + name + "-LatticeBasedOnBDD#") < 0)
            {
                System.IO.File.WriteAllText(@"config_ASR.txt", text + "\n#" + name + "-LatticeBasedOnBDD#");
                string path2 = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString()).ToString() + @"\Generator_2.0\bin\Debug\";
                System.IO.File.Copy(@"config_ASR.txt", System.IO.Path.Combine(path2, "config_ASR.txt"), true);
            }
        }

        public void loadBDD(string name)
        {
            LatticeBasedOnBDD.initialiseVariables(lattices[name][0]);
            LatticeBasedOnBDD.initialiseUpgradeFeatures(lattices[name][1]);
        }

        public void load_and_compute(string p, string s, int matrix_form, bool c, bool opt, bool cts = false, bool upto = false, bool threshold = false, uint t = 0)
        {
            loadBDD(p);
        }
    }
}
