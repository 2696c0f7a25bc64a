/*
 * Stores named finite preorders and turns them into down-set strings for display. Preorder keeps
 * each element's name and the indices of its direct predecessors. PreorderModel parses text such
 * as "c>a,b" into a Preorder, keeps it under a unique name, mirrors it into the static
 * FiniteLattice.preorder and appends the name to config_ASR.txt. Observers subscribe through
 * attach before create or load_and_compute, because those raise changed and load_obj.
 * save_currentStateofData writes the stored orders back out in the same arrow-and-comma text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;


namespace Analysis_Part
{
    #region utility class



    /// <summary>
    /// Elements are addressed by index. Each edge is stored only on the greater element, as one
    /// entry in its list of direct predecessors, so the rest of the order is found by following
    /// those lists.
    /// </summary>
    [Serializable()]
    public class Preorder
    {
        /// <summary>
        /// Fixed at construction; it equals the length of both names and predecessors.
        /// </summary>
        public int n;
        // it was a n x n - matrix, replaced by a list order that corresponds to the integer to elementname mapping
        public string[] names;
        // i-th element's predecessors
        public List<int>[] predecessors;




        //constructor
        public Preorder(int n)
        {
            names = new string[n];
            this.n = n;
            predecessors = new List<Int32>[n];
            for(int i = 0; i<n; i++)predecessors[i] = new List<Int32>();

            // Slots not yet named hold empty strings, and create compares new names against these.
            for(int i = 0; i < n; i++) names[i] = "";
        }

        public void addOrderPair(int smallerElement, int greaterElement)
        {
                   // Pairs are not checked for duplicates, so adding the same pair twice lists the
                   // predecessor twice.
                   predecessors[greaterElement].Add(smallerElement);

        }

        public void setAlias(int i, string s)
        {
            names[i] = s;
        }

    }
    #endregion


    [Serializable]
    public class PreorderModel : IModel
    {
        //singleton 
        static PreorderModel instance;
        /// <summary>
        /// Each structure name is followed by the entry "FiniteLattice", and
        /// save_currentStateofData reads the list two entries at a time.
        /// </summary>
        public List<string> names;
        public Dictionary<string, Preorder> preorders;
        [field: NonSerialized]
        public event ModelHandler0<PreorderModel> load_obj;
        [field: NonSerialized]
        public event ModelHandler1<PreorderModel> changed;

        /// <summary>
        /// Each new model replaces the static instance, so the most recently constructed model (or
        /// the one passed to setInstance) is what getInstance returns.
        /// </summary>
        public PreorderModel()
        {
            instance = this;
            this.preorders = new Dictionary<string, Preorder>();
            this.names = new List<string>();

        }

        public static void setInstance(PreorderModel mod)
        {
            instance = mod;
        }

        public static PreorderModel getInstance
        {
            get { return instance; }
        }

        public List<string> getNames(int matrix_form)
        {
            return this.names;
        }

        //update PreorderForm with new information
        public void attach(IModelObserver imo)
        {
            this.load_obj += new ModelHandler0<PreorderModel>(imo.showSelectedMatrix);
            this.changed += new ModelHandler1<PreorderModel>(imo.viewListchanged);
        }

        public void updateViewList()
        {
            changed(this, new ModelEventArgs1("FiniteLattice"));
        }

        public void create(string t, string[] input, string[] notused, string name, int r, int c, bool viz, int matrix_form)
        {

            if (this.names.Contains(name)) { MessageBox.Show("Name of structure already exists!"); return; }
            // r is the element count. Indices are handed out downward from r-1 in the order names
            // first appear.
            Preorder order = new Preorder(r);
            string element = "";
            int m = r - 1;
            int e_index = m;
            // Each input string describes one element: its name before '>' and its predecessors
            // after it, separated by commas. With r=3 and input {"c>a,b"}, c gets index 2, a gets
            // 1 and b gets 0, giving the pairs (1,2) and (0,2), and m ends at -1.
            for (int i = 0; i < input.Count(); i++)
            {
                string s = input[i];
                for (int j = 0; j < s.Length; j++)
                {
                    if (s[j] != '>') element += s[j].ToString();
                    if (s[j] == '>' || j == s.Length - 1)
                    {
                        // Skipping past '>' leaves only the predecessor list in s. A string with
                        // no '>' leaves s empty, so the element gets no predecessors.
                        j++;
                        s = s.Substring(j, s.Length - j);
                        if (!order.names.Contains(element))
                        {
                            // m below zero means the input names more distinct elements than r, so
                            // parsing stops without storing anything.
                            if (m < 0) { MessageBox.Show("Please try it again and follow the example."); return; }
                            order.setAlias(m, element);
                            e_index = m;
                            m--;
                        }
                        else for (int index = 0; index < order.predecessors.Count(); index++)
                            {
                                if (order.names[index] == element) e_index = index;
                            }
                        string[] predecessors = s.Split(',');
                        for (int p = 0; p < predecessors.Count(); p++)
                        {
                            if (predecessors[p] != "")
                            {
                                if (!order.names.Contains(predecessors[p]))
                                {
                                    if (m < 0) { MessageBox.Show("Please try it again and follow the example."); return; }
                                    order.setAlias(m, predecessors[p]);
                                    // A predecessor seen for the first time takes the next lower
                                    // index and is linked to the current element at once.
                                    order.addOrderPair(m, e_index);
                                    m--;
                                }
                                else for (int index = 0; index < order.predecessors.Count(); index++)
                                    {
                                        if (order.names[index] == predecessors[p])
                                        {
                                            order.addOrderPair(index, e_index);
                                        }
                                    }

                            }
                        }

                        element = "";
                        // Moving j to the end stops the character loop, so each input string is
                        // parsed exactly once.
                        j = input[i].Length;
                    }
                }
            }
            // m ends at -1 only when exactly r distinct names were read; if fewer appear m stays
            // at 0 or above and the structure is rejected.
            if (m < 0)
            {
                this.names.Add(name);
                preorders.Add(name, order);
                names.Add("FiniteLattice");
                // FiniteLattice reads this static field, so the newest structure becomes the
                // current one.
                FiniteLattice.preorder = order;
                updateViewList();

                //ad a structure with this name to the config_ASR file:
                string path = System.IO.Directory.GetCurrentDirectory();
                // Climbs four parent directories from the working directory, then descends into
                // the generator's Debug output folder.
                string path2 = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString()).ToString() + @"\Generator_2.0\bin\Debug\";

                string text = System.IO.File.ReadAllText(@"config_ASR.txt");
                // The token added below has the form "#name-FiniteLattice#", the same form
                // updateConfigFiles writes, so a name already recorded is not appended again.
                int index2 = text.LastIndexOf("#" + name + "-FiniteLattice#");
                if (index2 < 0)
                {
                    text = text + "\n#" + name + "-FiniteLattice#";
                    System.IO.File.WriteAllText(@"config_ASR.txt", text);

                    //copy file to generator folder
                    string sourcePath = System.IO.Path.Combine(path, "config_ASR.txt");
                    string destPath = System.IO.Path.Combine(path2, "config_ASR.txt");
                    // The third argument overwrites any copy already in the generator folder.
                    System.IO.File.Copy(sourcePath, destPath, true);
                }
            }
            else MessageBox.Show("Please try it again and follow the example.");
        }

        public void loadPreorder(string p)
        {
            FiniteLattice.preorder = preorders[p];
        }

        public void load_and_compute(string p, string s, int matrix_form, bool c, bool opt, bool cts = false, bool upto = false, bool threshold = false, uint t = 0)
        {

            loadPreorder(p);
            List<string> downsets = new List<string>();
            // Each down-set string starts with the element's own name and then gains every element
            // reachable through predecessor links.
            for (int i = 0; i < FiniteLattice.preorder.n; i++)
            {
                string name_of_element = i.ToString();
                string downset = FiniteLattice.preorder.names[i].ToString();
                if (FiniteLattice.preorder.predecessors[i].Count > 0)
                    getDownSet(ref downset, i, 0);
                downsets.Add(downset);

            }
            // Hands the down-sets, in index order, to each observer subscribed in attach.
            load_obj(this, new ModelEventArgs(downsets));

        }

        /// <summary>
        /// Walks predecessor ele of element i, descends into that predecessor's own list, then
        /// moves on to entry ele+1. For c with predecessors [a,b] and no further links, "c" becomes
        /// "c,a", then "c,a,b".
        /// </summary>
        private void getDownSet(ref string downset, int i, int ele)
        {
            // The check compares whole names in the comma-joined text, so a name already listed
            // is not added again.
            if (!downset.Split(',').Contains(FiniteLattice.preorder.names[FiniteLattice.preorder.predecessors[i][ele]]))
                downset += "," + FiniteLattice.preorder.names[FiniteLattice.preorder.predecessors[i][ele]];

            if (0 < FiniteLattice.preorder.predecessors[FiniteLattice.preorder.predecessors[i][ele]].Count) getDownSet(ref downset, FiniteLattice.preorder.predecessors[i][ele], 0);
            // The recursion on ele+1 takes the place of a loop over the rest of i's predecessor
            // list.
            if (ele + 1 < FiniteLattice.preorder.predecessors[i].Count) getDownSet(ref downset, i, ele + 1);
        }

        private void updateConfigFiles(string name)
        {
            string text = System.IO.File.ReadAllText(@"config_ASR.txt");
            // The match is on the whole "#name#" token, so the file gains at most one line per
            // structure.
            if (text.Contains("#" + name + "#")) return;
            text = text + "\n#" + name + "#";
            System.IO.StreamWriter file = new System.IO.StreamWriter("config_ASR.txt");
            file.WriteLine(text);
            file.Close();
        }

        public string save_currentStateofData()
        {
            string returnstring = "";
            // The loop steps by two entries, through the increment here and the one at the end of
            // the body. This pairs each structure name with the "FiniteLattice" entry that follows
            // it.
            for (int j = 0; j < names.Count() - 1; j++)
            {
                updateConfigFiles(names[j] + "-FiniteLattice");

                returnstring += names[j] + "---" + names[j + 1] + ": \n";
                // The number of elements in the structure, written on its own line.
                returnstring += +preorders[names[j]].predecessors.Count() + " \n";

                //output for the lattice, from the top index down, since create numbers the names from r-1 down
                for (int i = preorders[names[j]].predecessors.Count() - 1; i >= 0; i--)
                {
                    // Elements are written from the highest index down, which is the order in
                    // which create first met them.
                    returnstring += preorders[names[j]].names[i] + ">";
                    for (int p = 0; p < preorders[names[j]].predecessors[i].Count(); p++)
                    {
                        returnstring += preorders[names[j]].names[preorders[names[j]].predecessors[i][p]];
                        if (p < preorders[names[j]].predecessors[i].Count() - 1) returnstring += ",";
                    }
                    // Every entry ends in ';' except the one at index 0 when it has predecessors.
                    // The order built from "c>a,b" is written as "c>a,b;a>;b>;".
                    if (i != 0 && preorders[names[j]].predecessors[i].Count() > 0) returnstring += ";";
                    if (preorders[names[j]].predecessors[i].Count() == 0) returnstring += ";";
                }
                returnstring += "\n";
                // This second increment makes the loop advance by two entries per pass.
                j++;
            }
            return returnstring;
        }

    }
}
