/*
 * Turns the form's controls into events for the controller and applies model notifications back to
 * those controls. Matrix text typed into matrixBox2 is split into tokens, checked for shape
 * against the optional element list in textBox2, and sent out through create together with the
 * structure chosen in comboBox1 or comboBox2. Selecting an entry in listView1 splits its
 * "Type-parameter" text, sets the shared static state (Modulo.modulo, the PreorderModel and
 * BDDModel instances) and raises newImage; the algorithm buttons repeat that parsing and raise
 * load_and_compute with different flag positions set. The checked index of checkedListBox1 is used
 * as the matrix form by nearly every handler, so the ItemCheck handler keeps exactly one of its
 * two items checked. setController must run before any handler that reads controller, and the
 * events are raised without a null check, so each needs a subscriber first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LineNumbers;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;

namespace Analysis_Part
{
    public partial class Form2 : Form, IView, IModelObserver
    {
        /// <summary>
        /// Type tags matched against combo box text and against the part before the first "-" in
        /// listView1's second column, e.g. "FiniteLattice-myLat" or "Modulo-7".
        /// </summary>
        private const String MOD = "Modulo";
        private const String FL = "FiniteLattice";
        private const String PM = "PreorderModel";
        /// <summary>
        /// Display text compared with comboBox3's selection; the list entries and model lookups use
        /// the BDD tag below instead.
        /// </summary>
        private const String BDDString = "BDD based finite Lattice";
        private const String BDD = "LatticeBasedOnBDD";
        private const int RECGEN = 5;

        /// <summary>
        /// Supplies the model lists for listView1 and does saving and model replacement; null until
        /// setController is called.
        /// </summary>
        private IController controller;
        /// <summary>
        /// Raised by every algorithm button; each sets a different boolean position of
        /// ViewEvent_Algorithms.
        /// </summary>
        public event ViewHandler_Algorithms<IView> load_and_compute;
        /// <summary>
        /// Raised when a listView1 entry is selected, carrying the image checkbox state and the
        /// matrix form.
        /// </summary>
        public event ViewHandler_Selection<IView> newImage;
        /// <summary>
        /// Raised for new matrices, for preorders from the generator panel or from config_P_FL.txt,
        /// and for BDD models.
        /// </summary>
        public event ViewHandler_Creation<IView> create;
        /// <summary>
        /// Raised once per selected item when a key is pressed in listView1.
        /// </summary>
        public event ViewHandler_Selection<IView> remove;
        /// <summary>
        /// Raised when a FiniteLattice entry is chosen in either combo box, with the preorder name
        /// taken from before the "-".
        /// </summary>
        public event ViewHandler_Selection<IView> load_preorder;
       


        /// <summary>
        /// Must be called before any list refresh, save or load, since those dereference controller
        /// directly.
        /// </summary>
        public void setController(IController cont)
        {
            this.controller = cont;
        }


        /// <summary>
        /// The four config files are read relative to the working directory; File.ReadAllLines
        /// throws if one is missing, so the form cannot be built without them.
        /// </summary>
        public Form2()
        {
            InitializeComponent();
            initComboboxes("config_main.txt");
            initComboboxes("config_ASR.txt");
            initComboboxes("config_DP.txt");
            initComboboxes("config_field.txt");
            // Starts with form 0 checked; this is what makes CheckedIndices[0] valid in later
            // handlers. ItemCheck runs here with no item checked yet, so neither of its branches
            // fires.
            checkedListBox1.SetItemChecked(0, true);
        }

        /// <summary>
        /// Init comboboxes with the appropriate operations to each semiring. 
        /// The paths are saved in the appropriate config file as laiedout in IController_Concrete Basic .
        /// </summary>
        private void initComboboxes(string filename)
        {
            // read all signatures of field and effects algebras
            string[] myFile = System.IO.File.ReadAllLines(filename);
            // Each non-empty line loses its first and last character, e.g. "[Foo]" becomes "Foo",
            // and is added to comboBox1 only if not already present, so duplicates across the four
            // files collapse to one entry. A one-character line would hand Substring a negative
            // length and throw.
            foreach (string signature in myFile)
            {
                if (signature.Length != 0)
                {
                    // first entry holds the path information and will be hide
                    if (!comboBox1.Items.Contains(signature.Substring(1, signature.Length - 2)))
                    {
                        comboBox1.Items.Add(signature.Substring(1, signature.Length - 2));
                    }
                }
            }
            if (comboBox2.Items.Count > 5)
            {
                for (int i = 0; i > 4; i++)
                {
                    if (comboBox2.Items.Count > 5)
                        comboBox2.Items.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Additional check if the matrix contains some unclear definition like missing entrys or 
        /// no matrix, etc.
        /// </summary>
        /// <param name="matrix_form"> gives you the forms as mentioned in gettype() function in modelling structures </param>
        /// <param name="input_missing"> contains strings of entrys in matrix which are missing</param>
        /// <param name="alphabet_size"> set to 0 if no additional information about size </param>
        /// <param name="row"> matrix row</param>
        /// <param name="col"> matrix col</param>
        /// <returns></returns>
        private bool check_matrixform(int matrix_form, string input_missing, int alphabet_size, int row, int col)
        {
            // Returns false either when the user declines to continue with short rows or when the
            // dimensions do not fit; message boxes explain each rejection.
            bool result = true;


             // input_missing arrives as a comma list with a trailing comma, e.g. "2,5,", which is
             // shown as "2,5".
             if (!String.IsNullOrWhiteSpace(input_missing))
             {
                 Microsoft.VisualBasic.MsgBoxResult showYesNo = Microsoft.VisualBasic.MsgBoxResult.Yes;
                 showYesNo = Microsoft.VisualBasic.Interaction.MsgBox("In the line(s) " + input_missing.Substring(0, input_missing.Length - 1) + " input is missing.\nDo you want continue?\nOtherwise Zeros are used at the end to fill the gaps.", Microsoft.VisualBasic.MsgBoxStyle.YesNo, "Override");
                 if (showYesNo != Microsoft.VisualBasic.MsgBoxResult.Yes)
                     return false;
             }
            // In form 1 every row takes part in the shape check; in any other form the first row
            // is left out of the count.
            int first_row = 1;
            if (matrix_form == 1) first_row = 0;
            // With an element list, the rows must form alphabet_size stacked square blocks of col
            // rows each. Form 0, 7 rows, 3 columns, 2 elements: 6 % 2 = 0, 6 % 3 = 0 and 6 / 3 =
            // 2, so it passes. col == 0 is tested before the modulo by col, so no division by zero
            // occurs.
            if (alphabet_size > 0 & result)
            {
                // check alphabet size
                if(((row-first_row) % alphabet_size != 0 ) || col == 0 || ((row -  first_row) % col != 0 ) || ((row - first_row ) / col != alphabet_size ))
                {
                    result = false;
                    MessageBox.Show("No valid n x m matrix or alphebt-size wrong!");
                }
            }
            // Without an element list the remaining rows only need to be a multiple of the column
            // count; again col == 0 is tested first, so the modulo never divides by zero.
            if ((alphabet_size == 0) && (col == 0 || (row-first_row) % col != 0) & result)   // we do not have a stacked matrix
            { 
                MessageBox.Show("No valid n x m matrix!");
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Builds a matrix from matrixBox2 and raises create; requires a name in textBox1 and
        /// exactly one selected structure.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            // Relies on the ItemCheck handler keeping one item checked; with none checked this
            // index would throw.
            int matrix_form = checkedListBox1.CheckedIndices[0];
            if (textBox1.Text != "")
            {
                // && binds tighter than ||, so this accepts a selection in exactly one of the two
                // combo boxes, never both and never neither.
                if (comboBox1.SelectedIndex > -1 && comboBox2.SelectedIndex < 0 || comboBox2.SelectedIndex > -1 && comboBox1.SelectedIndex < 0)
                {
                    // comboBox1 wins when it has a selection; otherwise the text comes from
                    // comboBox2.
                    string structure_type = comboBox1.SelectedItem == null ? "" : comboBox1.GetItemText(comboBox1.SelectedItem);

                    if (structure_type == "")
                        structure_type = comboBox2.GetItemText(comboBox2.SelectedItem);
                    // Split the structure_type type into path and structure_type
                    string path = "";


                    // Matrix Data
                    while (structure_type.Contains(FL) || structure_type.Contains(MOD) || structure_type.Contains(BDD))
                    {
                        // Entries added by viewListchanged look like "myLat-LatticeBasedOnBDD";
                        // this splits them into path "myLat" and type "LatticeBasedOnBDD".
                        int indexModulo = structure_type.IndexOf("-");
                        if (indexModulo > -1)
                        {
                            path = structure_type.Substring(0, indexModulo);
                            structure_type = structure_type.Substring(indexModulo + 1, structure_type.Length - indexModulo - 1);
                        }
                        // A plain "Modulo" entry has no "-", so the current modulus becomes the
                        // path; with Modulo.modulo = 5 the matrix named "A" is stored as "A-5".
                        if (structure_type == MOD)
                        {
                            path = Modulo.modulo.ToString();
                        }
                        // Loads the named BDD into the shared BDDModel before the matrix is
                        // created, so its entries are read against that lattice.
                        if (structure_type == BDD)
                        {
                            BDDModel.getInstance.loadBDD(path);
                        }
                        break;
                    }



                    string matrixText = matrixBox2.Text;

                    Console.WriteLine("start :  ");
                    Console.WriteLine(matrixText);

                    // Lines are split on '\n' only; a line holding just spaces is not empty, so it
                    // still counts as a row with zero tokens and is reported as missing input.
                    string[] test = matrixText.Split('\n');
                    List<string[]> stringValues = new List<string[]>();
                    int maxCol = 0;

                    string missing_input_line = "";
                    for (int i = 0; i < test.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(test[i]))
                        {
                            // Regex.Split on whitespace leaves empty tokens where a line starts or
                            // ends with whitespace; the two loops below drop them. "  1 2 3 "
                            // splits to ["", "1", "2", "3", ""] and becomes ["1", "2", "3"].
                            string[] s_help = System.Text.RegularExpressions.Regex.Split(test[i], @"\s+");
                            int integerCount = 0;
                            for (int j = 0; j < s_help.Length; j++)
                            {
                                if (String.IsNullOrWhiteSpace(s_help[j]))
                                {
                                    integerCount++;
                                }
                            }
                            string[] s = new string[s_help.Length - integerCount];
                            int it_s = 0;
                            for (int j = 0; j < s_help.Length; j++)
                            {
                                if (!String.IsNullOrWhiteSpace(s_help[j]))
                                {
                                    s[it_s] = s_help[j];
                                    it_s++;
                                }
                            }
                            // The widest row sets the column count for the whole matrix.
                            if (maxCol < s.Length)
                                maxCol = s.Length;
                            stringValues.Add(s);

                        }
                    }
                    // each line is compared with the longest one, known only after all are read
                    for (int i = 0, r = 0; i < test.Length; i++)
                        if (!String.IsNullOrEmpty(test[i]) && stringValues[r++].Length < maxCol)
                            missing_input_line = missing_input_line + (i + 1) + ",";
                    // matrix always rectangle form                    
                    int row = stringValues.Count;
                    // Size of the flat array sent with create. Tokens are packed in reading order,
                    // so with rows of 3, 2 and 3 tokens the 9 slots hold 8 values and only the
                    // last slot stays null; the gap does not stay in the short row.
                    int index = maxCol * row;

                    Console.WriteLine("index :" + index);
                    Console.WriteLine("row :" + row);
                    Console.WriteLine("col:" + maxCol);

                    string[] semiring_Elements = new string[0];
                    if (!String.IsNullOrWhiteSpace(this.textBox2.Text))
                    {
                        // A comma list of semiring elements; its count becomes alphabet_size, and
                        // with an empty box the count is 0, selecting the plain shape check.
                        semiring_Elements = this.textBox2.Text.Split(',');
                    }

                    bool check_form =  check_matrixform(matrix_form, missing_input_line,semiring_Elements.Length, row, maxCol);

                        
                    
                    // after all check if matrix is complete and right
                    if (check_form)
                    {
                        string[] services = new string[index];
                        int k = 0;
                        for (int i = 0; i < stringValues.Count; i++)
                        {
                            for (int j = 0; j < stringValues[i].Length; j++)
                            {
                               if (!String.IsNullOrEmpty(stringValues[i][j]))
                               {
                                   services[k] = stringValues[i][j];
                                   k++;
                               }
                            }
                        }
                        // The path, when present, is appended so the list entry can be split again
                        // later, e.g. "A" plus path "myLat" becomes "A-myLat".
                        string matrix_name = textBox1.Text;
                        if (path != "")
                            matrix_name = matrix_name + "-" + path;
                        try
                        {
                            // Any exception thrown by the create subscriber is caught and shown
                            // with the input warning.
                            create(this, new ViewEvent_CreateMatrix(structure_type, row, maxCol, matrix_name, services, semiring_Elements, image.Checked, matrix_form));
                        }
                        catch (Exception excep)
                        {
                            MessageBox.Show("Please check your input  " + excep);
                        }
                    }
                       
                }
                else
                {
                    MessageBox.Show("Please select only one structure!");
                }
            }
            else MessageBox.Show("You need to name the matrix.");
        }

        private bool matrix_form_validation()
        {
            return true;
        }

        /// <summary>
        /// Clears the element list and schema hint, then either loads the chosen preorder or shows
        /// the structure's input schema; an empty selection disables matrix entry.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.Text != "")
            {
                listView2.Items.Clear();
                matrixBox2.Enabled = true;
                matrixInputBox.Clear();
                if (comboBox1.Text.Contains(FL))
                {
                    // The preorder name is the text before the first "-"; a FiniteLattice entry
                    // without "-" would make Substring throw outside the try.
                    string c = comboBox1.Text;
                    int indexModulo = c.IndexOf("-");
                    c = c.Substring(0, indexModulo);
                    try
                    {
                        load_preorder(this, new ViewEvent_Selection(c, PM));
                    }
                    catch (Exception excep)
                    {
                        MessageBox.Show(excep.ToString());
                    }
                }
                else 
                {
                    // Looks up a class in Analysis_Part named after the entry and calls its static
                    // inputSchema; if the type or method is absent the resulting exception is
                    // swallowed and the hint box stays empty.
                    Type type = Type.GetType("Analysis_Part." + comboBox1.Text);
                    try
                    {
                        string input = (string)type.GetMethod("inputSchema").Invoke(null, null);
                        matrixInputBox.AppendText(input);
                    }
                    catch
                    {
                    }
                }
            }
            else matrixBox2.Enabled = false;
        }



        #region Generation Buttons


        /// <summary>
        /// Starts the complete algorithm on the selected matrix.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Runs on the entry selected in listView1 and sets the first boolean of
            // ViewEvent_Algorithms.
            int matrix_form = checkedListBox1.CheckedIndices[0];
            if (listView1.SelectedItems.Count > 0)
            {
                try
                {
                    //Read inputs
                    string matrix_name = listView1.SelectedItems[0].Text;
                    int myIdx = listView1.SelectedItems[0].Index;
                    string inputType = listView1.Items[myIdx].SubItems[1].Text;
                    // The second column holds "Type-parameter". For "Modulo-7" the type is
                    // "Modulo" and the parameter 7; with no "-", IndexOf gives -1 and secInput
                    // becomes the whole string.
                    int indexModulo = inputType.IndexOf("-");
                    string trashType = inputType;
                    string secInput = inputType;
                    if (indexModulo > 0)
                    {
                        trashType = inputType.Substring(0, indexModulo);
                    }
                    secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);

                    // The modulus is global state, so it must be set before the algorithm runs on
                    // a Modulo matrix.
                    if (trashType == MOD)                        
                    {
                            Modulo.modulo = Convert.ToInt32(secInput);
                    }

                    // Makes the named preorder the active one before computing over a
                    // FiniteLattice matrix.
                    if (trashType == FL)
                    {
                        PreorderModel.getInstance.loadPreorder(secInput);
                    }  

                    load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, true, false, false, false, false, false, 0));

                }
                catch (Exception excep)
                {
                    MessageBox.Show("No matirx exist. \n" + excep.ToString());
                }
            }
            else MessageBox.Show("Select a matrix");
        }

        #endregion



        #region UpdateMethods

        /// <summary>
        /// models_forwards yields a flat sequence alternating name and type for the current form;
        /// the loop advances i twice per pass, so ["A", "Modulo-5", "B", "FiniteLattice-L"] gives
        /// two rows. An odd count would index past the end.
        /// </summary>
        public void updateAfterFileloaded()
        {
            // BeginUpdate and EndUpdate suspend repainting while the list is rebuilt.
            listView1.BeginUpdate();
            listView1.Items.Clear();
            string[] coll = new string[controller.models_forwards(checkedListBox1.CheckedIndices[0]).Count()];
            coll = controller.models_forwards(checkedListBox1.CheckedIndices[0]).ToArray();
            for (int i = 0; i < coll.Count(); i++)
            {
                ListViewItem listViewItem = new ListViewItem(coll[i]);
                i++;
                listViewItem.SubItems.Add(coll[i]);
                listView1.Items.Add(listViewItem);
            }
            listView1.EndUpdate();
            listView1.Refresh();
        }

        /// <summary>
        /// Loads the generated graph image and shows it.
        /// </summary>
        public void updateImage()
        {
            // The image path is relative to the working directory, which generator_Click changes;
            // a missing file throws FileNotFoundException to the caller.
            string path = ("test_gviz.png");
            Bitmap bmp = null;
            using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
            {
                bmp = (Bitmap)System.Drawing.Image.FromStream(fs);
            }
            Bitmap bmpClone = bmp;
            // Zoom scales the bitmap to the box while keeping its aspect ratio.
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;

            pictureBox1.Image = bmpClone;

        }

        /// <summary>
        /// Model callback. "matrix_managment" rebuilds the matrix list; a new FiniteLattice or BDD
        /// adds "name-Type" to both combo boxes so it can be picked as a structure.
        /// </summary>
        public void viewListchanged(IModel model, ModelEventArgs1 e)
        {
            if (e.newList == "matrix_managment")
            {
                update_ViewList();
            }
            if (e.newList == FL || e.newList == BDD)
            {
                // The entry name comes from textBox1 at notification time; with an empty name
                // nothing is added.
                if (textBox1.Text != "")
                {
                    this.comboBox1.Items.Add(textBox1.Text + "-" + e.newList);
                    this.comboBox2.Items.Add(textBox1.Text + "-" + e.newList);
                }
            }
        }

        public void updateDimension(IModel model, ModelEvent_updateDimension e)
        {
            // Shows the dimensions as c first, then r.
            dimension.Text = e.c + " x " + e.r;
        }

        /// <summary>
        /// Same list rebuild as updateAfterFileloaded, followed by reloading test_gviz.png; if the
        /// image file is missing, the list is already refreshed when the exception leaves.
        /// </summary>
        private void update_ViewList()
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            string[] coll = new string[controller.models_forwards(checkedListBox1.CheckedIndices[0]).Count()];
            coll = controller.models_forwards(checkedListBox1.CheckedIndices[0]).ToArray();
            for (int i = 0; i < coll.Count(); i++)
            {
                ListViewItem listViewItem = new ListViewItem(coll[i]);
                i++;
                listViewItem.SubItems.Add(coll[i]);
                listView1.Items.Add(listViewItem);
            }
            listView1.EndUpdate();
            listView1.Refresh();

            string path = ("test_gviz.png");
            Bitmap bmp = null;
            using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
            {
                bmp = (Bitmap)System.Drawing.Image.FromStream(fs);
            }
            Bitmap bmpClone = bmp;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;

            pictureBox1.Image = bmpClone;
        }
         #endregion


        /// <summary>
        /// A PreorderModel notification fills listView2 with "-", the elements and "+". Any other
        /// model appends its strings to matrixBox2 without clearing the box first.
        /// </summary>
        public void showSelectedMatrix(IModel model, ModelEventArgs e)
        {
              // add some kind of info about the semiring
              if (model.GetType() == typeof(PreorderModel))
              {
                  listView2.Items.Clear();
                  listView2.Items.Add("-"); 
                  for(int i = 0; i < e.newList_collection.Count; i++)
                  {
                      ListViewItem listViewItem = new ListViewItem(e.newList_collection[i]);
                      listView2.Items.Add(listViewItem);
                  }
                  listView2.Items.Add("+");
              }
              else
              {
                    // The first two strings are written as given; the last one is written after
                    // the labelled blocks.
                    matrixBox2.AppendText(e.newList_collection[0]);
                    matrixBox2.AppendText(e.newList_collection[1]);

                int zaehler = 0;
                // Middle strings are labelled by position in groups of three: i = 2, 3, 4 give d1,
                // m1, e1, and i = 5 starts d2. With Count 8, indices 2 to 6 are labelled and index
                // 7 is the closing string.
                for (int i=2; i< e.newList_collection.Count() - 1; i++)
                {
                    if (i % 3 == 2)
                    {
                        zaehler++;
                        matrixBox2.AppendText("\n d" + zaehler + " : \n");
                        matrixBox2.AppendText(e.newList_collection[i]);
                    }
                    if (i % 3 == 0)
                    {
                        matrixBox2.AppendText("\n m" + zaehler + " : \n");
                        matrixBox2.AppendText(e.newList_collection[i]);
                    }
                    if (i % 3 == 1)
                    {
                        matrixBox2.AppendText("\n e" + zaehler + " : \n");
                        matrixBox2.AppendText(e.newList_collection[i]);
                    }
               }
               matrixBox2.AppendText(e.newList_collection[e.newList_collection.Count() - 1]);

              }
        }

        #region Save and Load
        /// <summary>
        /// Cancelling the dialog leaves FileName empty, so nothing is saved; any exception from
        /// save_data ends in a generic message.
        /// </summary>
        private void speichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save your current matrices and Preorders.";
                sfd.ShowDialog();

                if (sfd.FileName != "")
                {
                    controller.save_data(sfd.FileName);
                
                }

            }
            catch (Exception)
            {
                MessageBox.Show("Some error occurs.");
            }
        }

        /// <summary>
        /// This funtion automatically checks config_P_FL and triggers the creation of the preorder models.
        /// These must be reloadadded all the time since they are contiously overridden
        /// </summary>
        public void autosavePM()
        {
            // The file holds records of three lines: a name line, a row count and a ';'-separated
            // relation line. Reading stops at the end of the text or at the first empty name line.
            string o = File.ReadAllText("config_P_FL.txt");
            if(o != "")
            {
                using (StringReader reader = new StringReader(o))
                {
                    string lineline;
                    int rows;                   
                    string content = "";
                    while ((lineline = reader.ReadLine()) != null && lineline != "")
                    {
                            // Keeps the name line without its final 18 characters.
                            string nameOfMatrix = lineline.Substring(0, lineline.Length - 17 - 1);
                            // Not inside the try, so a non-numeric count line throws out of this
                            // method.
                            rows = Convert.ToInt32(reader.ReadLine());
                            content = reader.ReadLine();
                            // fill Strings and change the "|"  back to new row
                            string[] matrix = content.Split(';');

                            try
                            {
                                // Zero columns and no elements are passed; the image checkbox
                                // state is forwarded.
                                create(this, new ViewEvent_CreateMatrix(PM, rows, 0, nameOfMatrix, matrix, new string[0], image.Checked, 0));
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Sorry! Preorder loading failed!");
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the controller's model dictionary with one deserialized from the chosen file,
        /// then merges back parts of the models held before loading.
        /// </summary>
        private void ladenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = @"c:\";
            ofd.FilterIndex = 2;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (ofd.OpenFile() != null)
                    {
                        string path = ofd.FileName;
                        IFormatter formatter = new BinaryFormatter();
                        // The binder supplied here decides which types the BinaryFormatter
                        // resolves during deserialization.
                        formatter.Binder = new Program.AutosaveBinder();
                        try
                        {
                            Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {	//Take content of saved file and overwrite matrix library
                                // Holds the dictionary that getModels returned before setModels is
                                // called, so the entries held before loading can be merged back
                                // afterwards.
                                Dictionary<string, IModel> models_copySave = controller.getModels(); //copy models in controller to assure consistency

                                controller.setModels((Dictionary<string, IModel>)formatter.Deserialize(stream));
                                // If the loaded dictionary has no PreorderModel entry, the indexer
                                // throws KeyNotFoundException and the inner catch reports it.
                                PreorderModel.setInstance((PreorderModel)controller.getModels()[PM]); //overwrite static preorder model with the content of the load file
                                // Keeps whichever preorder model has more names: when the model
                                // held before loading lists more, it replaces the loaded one and
                                // becomes the static instance again.
                                if (models_copySave[PM].getNames(-1).Count > controller.getModels()[PM].getNames(-1).Count)    //overwrite the content of the saved preorder should (return with wrong no of relations)
                                {
                                    controller.getModels().Remove(PM);
                                    controller.getModels().Add(PM, models_copySave[PM]);
                                    PreorderModel.setInstance((PreorderModel)controller.getModels()[PM]); //overwrite static preorder model wit the content of the copy
                                }
                                // Adds back models held before loading whose keys the file lacks;
                                // on a shared key the loaded model stays.
                                foreach (KeyValuePair<string, IModel> model in models_copySave)        //overwrite and add matrices from copy
                                {
                                    if (!controller.getModels().Keys.Contains(model.Key))
                                    {
                                        controller.getModels().Add(model.Key, model.Value);
                                    }
                                }
                                // The loaded dictionary must contain a "BDDModel" entry, otherwise
                                // the inner catch reports a read error.
                                BDDModel.setInstance((BDDModel)controller.getModels()["BDDModel"]);

                            }
                            catch (System.Exception ex)
	                        {
                                MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
	                        }
                            // The stream is closed and the list refreshed even after a failed
                            // read; errors from opening the file or from the refresh end in the
                            // empty catch below.
                            stream.Close();
                            updateAfterFileloaded();
                            
                        }
                        catch { }
                    }
                }

                catch (System.Exception ex)
                {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }
            }
        }
        #endregion
        #region Start_up_to methods
        /// <summary>
        /// Saves state under "autosave" in the current directory, then switches to the generator
        /// four directory levels up and closes this application.
        /// </summary>
        private void generator_Click(object sender, EventArgs e)
        {
            controller.save_data("autosave");
            string generatorPath = Directory.
                                    GetParent(Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString()).ToString();

            // Changes the process working directory, which every relative path used later resolves
            // against.
            Directory.SetCurrentDirectory(generatorPath + "\\Generator_2.0\\bin\\Debug\\");

            System.Diagnostics.Process.Start(generatorPath + "\\Generator_2.0\\bin\\Debug\\Generator_2.0.exe");
            Application.Exit();
        }

        /// <summary>
        /// Creates the finite structure chosen in comboBox3: a preorder for FiniteLattice, a BDD
        /// model, or a new global modulus.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (comboBox3.SelectedIndex > -1)
            {
                string s = "";
                if ((comboBox3.Text == FL) && (!String.IsNullOrEmpty(textBox1.Text)))
                {
                    string name = textBox1.Text;
                    int col = 0;

                    try
                    {
                        s = Interaction.InputBox("Please type in the number of join-irreducible lattice elements: ", "Input", "", -1, -1);
                        // An empty answer leaves col at 0, and a non-numeric one is reported;
                        // either way nothing is created.
                        if (s != "") col = Convert.ToInt32(s);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Please check your Input. It must be a natural number! ");
                    }
                    if (col > 0)
                    {
                        string[] preorder = new string[col];
                        bool checkInput = true;
                        // Repeats the prompt while any ';'-separated part lacks '>'; an empty
                        // answer ends the loop and skips creation. "g>b,c;d>b" becomes ["g>b,c",
                        // "d>b"].
                        while (checkInput)
                        {
                            checkInput = false;
                            s = Interaction.InputBox("Please enter the join- irreducible elements and the corresponding preorder like this :\ng>b,c;d>b\n", "Input", "", -1, -1);
                            s = s.Replace(" ", string.Empty);
                            // Replaces the array sized by col, so the number of relations sent is
                            // the number of parts, not col.
                            preorder = s.Split(';');

                            if (s != "")
                            {
                                for (int i=0; i < preorder.Count(); i++)
                                {
                                    if (!preorder[i].Contains(">"))
                                        checkInput = true;
                                }
                            }
                        }
                        if (s != "")
                        {
                            try
                            {
                                create(this, new ViewEvent_CreateMatrix(PM, col, 0, name, preorder, new string[0], false,0));
                            }
                            catch (Exception excep)
                            {
                                MessageBox.Show("Check your Input: \n" + excep.ToString());
                            }
                        }
                    }
                }

                if((comboBox3.Text.Equals(BDDString)) && !String.IsNullOrEmpty(textBox1.Text))
                {
                    {
                        string name = textBox1.Text;
                        bool check_variable_names = false;
                        string variables = "";

                        try
                        {
                            variables = Interaction.InputBox("Please type in the features. Enter the names sparated by a ',', e.g. a,b,c: ", "Features", "", -1, -1);
                            // A false result from initialiseVariables leaves check_variable_names
                            // false and leads to the message in the else branch below.
                            if (LatticeBasedOnBDD.initialiseVariables(variables))
                                check_variable_names = true;
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Please check your Input. You cannot name a feature 'and', 'or', 'not' or 'implies', nor can a feature's name include a ','.");
                        }

                        if (check_variable_names)
                        {
                            bool checkInput = true;
                            // The upgrade-feature prompt repeats until initialiseUpgradeFeatures
                            // accepts the input; an accepted empty answer skips creation.
                            while (checkInput)
                            {
                                s = Interaction.InputBox("Please enter the upgrade features like this :\na,c", "Input", "", -1, -1);
                                checkInput = !LatticeBasedOnBDD.initialiseUpgradeFeatures(s);
                            }
                            if (s != "")
                            {
                                try
                                {
                                    // The feature list and the upgrade features are passed as the
                                    // two elements of the services array, with zero dimensions.
                                    create(this, new ViewEvent_CreateMatrix("BDDModel", 0, 0, name, new string[] { variables, s }, new string[0], false, 0));
                                }
                                catch (Exception excep)
                                {
                                    MessageBox.Show("Check your Input: \n" + excep.ToString());
                                }
                            }
                        }
                        else
                            MessageBox.Show("Please check your Input. You cannot name a feature 'and', 'or', 'not' or 'implies', nor can a feature's name include a ','.");
                    }
                }
                else if(comboBox3.Text != MOD && String.IsNullOrEmpty(textBox1.Text))
                    MessageBox.Show("First please define some name!");
                    // add option to generate mod
                    if(comboBox3.Text == MOD)
                    {
                        uint help;
                        string input = Interaction.InputBox("Please type in the modulo value: ", "Input", "", -1, -1);
                        if (input != "")
                        {
                            try
                            {
                                // Negative or non-numeric text fails this parse and is reported;
                                // values above int.MaxValue pass it and turn negative in the
                                // unchecked cast below.
                                help = Convert.ToUInt32(input);
                                Modulo.modulo = (int) help;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Only positiv integers!");
                            }
                        }
                    }

            }


            else MessageBox.Show("Please select a finite structur!");
        }

        /// <summary>
        /// Unlike comboBox1, this neither clears the element list nor shows an input schema; it
        /// only enables input and loads a selected preorder.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox2.SelectedIndex > -1)
            {
                if (comboBox2.Text != "") matrixBox2.Enabled = true;
                else matrixBox2.Enabled = false;
                string c = comboBox2.Text;
                if (comboBox2.Text.Contains(FL))
                {
                    int indexModulo = c.IndexOf("-");
                    // The preorder name is the text before the first "-", as in comboBox1's
                    // handler.
                    c = c.Substring(0, indexModulo);
                    try
                    {
                        load_preorder(this, new ViewEvent_Selection(c, PM));
                    }
                    catch (Exception excep)
                    {
                        MessageBox.Show(excep.ToString());
                    }
                }               

            }
            else matrixBox2.Enabled = false;
                      
        }
        #endregion

        #region  Check Inputs 
        // keyPress check for the characters allowed by the selected structure.
        private void matrixBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only one combo box should hold text, so the concatenation is the selected
            // structure's name.
            string selected_semiring = comboBox1.Text + comboBox2.Text;
            if (selected_semiring == "LatticeZ")
            {
                // LatticeZ accepts digits, backspace, enter, space, '-' and '+'; holding Control
                // lets any key through, which is how pasting gets past the filter.
                e.Handled = !(Char.IsDigit(e.KeyChar)) && e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != 32 && e.KeyChar != 45 && e.KeyChar != 43 && !(ModifierKeys == Keys.Control);
            }
            if (selected_semiring == "Complex")
            {
                // Complex accepts digits, backspace, enter, space, 'i' and '.'.
                e.Handled = !(Char.IsDigit(e.KeyChar)) && e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != 32 && e.KeyChar != 105 && e.KeyChar != 46 && !(ModifierKeys == Keys.Control);
            }
            if (selected_semiring == "LMonoidMaxTimes")
            {
                // LMonoidMaxTimes accepts digits, backspace, enter, space and '.'.
                e.Handled = !(Char.IsDigit(e.KeyChar)) && e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != 32 && e.KeyChar != 46 && !(ModifierKeys == Keys.Control);
            }
            if(selected_semiring.Contains(FL))
            {
                // Each typed character must itself be a preorder element name, so only
                // single-character names can be typed; ',', '+' and '-' are also allowed.
                e.Handled = !FiniteLattice.preorder.names.Contains(e.KeyChar.ToString()) && e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != 32 && e.KeyChar != 44 && e.KeyChar != 43 && e.KeyChar != 45 && !(ModifierKeys == Keys.Control);
            }
            // Every rejected key raises a message box; structures not listed above accept all
            // keys.
            if(e.Handled)
            {
                MessageBox.Show("Check your Input. Your choosen set of input is specified by : " + comboBox1.Text + comboBox2.Text);
            }
        }

        /// <summary>
        /// Keeps the two structure boxes mutually exclusive: clicking this one while the other
        /// holds text clears this selection.
        /// </summary>
        private void comboBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (comboBox2.Text == "") { }
            else
            {
                comboBox1.SelectedIndex = -1;
                MessageBox.Show("Select only one structure. Check the box of your semirings!");
            }
        }
        private void comboBox2_MouseClick(object sender, MouseEventArgs e)
        {
            if (comboBox1.Text == "") { }
            else
            {
                comboBox2.SelectedIndex = -1;
                MessageBox.Show("Select only one structure. Check the above matrix generation!");
            }
        }

        /// <summary>
        /// Blocks typing so the text always equals a list entry; backspace clears the whole
        /// selection.
        /// </summary>
        private void comboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(e.KeyChar == 8); // no typing. press back space to delete whole selection
        }

        private void comboBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(e.KeyChar == 8); // no typing. press back space to delete whole selection
        }
        /// <summary>
        /// Once the selection is cleared by keyboard, matrix entry is disabled until a structure is
        /// chosen again.
        /// </summary>
        private void comboBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (comboBox1.Text == "")
                matrixBox2.Enabled = false;
        }
        private void comboBox2_KeyUp(object sender, KeyEventArgs e)
        {
            if (comboBox2.Text == "")
                matrixBox2.Enabled = false;
        }

        #endregion
        /// <summary>
        /// Shows the number of columns in the current line.
        /// </summary>
        private void matrixBox2_TextChanged(object sender, EventArgs e)
        {
            if (matrixBox2.Lines.Count() > 0)
            {
                // Counts only the line that holds the caret.
                int index = matrixBox2.SelectionStart;
                int line = matrixBox2.GetLineFromCharIndex(index);
                if (line < matrixBox2.Lines.Count())
                {

                    string t = matrixBox2.Lines[line];
                    if (t.Length > 0)
                    {
                        string test = t.Substring(0, 1);
                        // Strips leading spaces one at a time; a line of spaces only ends as ""
                        // with test set to "end", which exits the loop. Tabs are not stripped.
                        while (test == " ")
                        {

                            if (t.Length > 1)
                                t = t.Substring(1, t.Length - 1);
                            if (t.Length > 0)
                                test = t.Substring(0, 1);
                            else
                                test = "end";
                            if (t.Length == 1)
                                t = "";
                        }
                    }
                    string[] arr;
                    // Trailing whitespace leaves an empty last token that is not counted: "  1 2 3
                    // " becomes "1 2 3 ", splits to ["1", "2", "3", ""] and shows 3. A line of
                    // spaces shows 0.
                    arr = System.Text.RegularExpressions.Regex.Split(t, @"\s+");
                    if (arr[arr.Length - 1] == "")
                        col_nrs.Text = (arr.Count() - 1).ToString();
                    else
                        col_nrs.Text = arr.Count().ToString();
                }
            }

        }

        #region CheckboxAndSelectionEvents
        /// <summary>
        /// Mandatory to send a specific newModel event to lauch a model in specific semiring in TOP and BOW. 
        /// else TOP is always the active module
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same "Type-parameter" parsing as the algorithm buttons, and additionally
            // loads the BDD named in a LatticeBasedOnBDD entry.
            int matrix_form = checkedListBox1.CheckedIndices[0];

            if (listView1.SelectedItems.Count > 0)
            {
                try
                {
                    string matrix_name = listView1.SelectedItems[0].Text;
                    int myIdx = listView1.SelectedItems[0].Index;
                    string inputType = listView1.Items[myIdx].SubItems[1].Text;
                    int indexModulo = inputType.IndexOf("-");
                    string trashType = inputType;
                    string secInput = inputType;
                    if (indexModulo > 0)
                    {
                        trashType = inputType.Substring(0, indexModulo);
                    }
                    secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                    if (trashType == MOD)
                    {
                        Modulo.modulo = Convert.ToInt32(secInput);
                    }
                    if (trashType == FL)
                    {
                        PreorderModel.getInstance.loadPreorder(secInput);
                    }
                    if (trashType == BDD)
                    {
                        BDDModel.getInstance.loadBDD(secInput);
                    }

                    #region generateButtons between
                    // Form 0 enables the five form-0 algorithm buttons and form 1 the CTS
                    // bisimulation button; buttons are only switched off when the selection
                    // becomes empty.
                    if (checkedListBox1.CheckedIndices[0] == 0)
                    {
                        startAlgorithmB_complete.Enabled = true;
                        startAlgorithmB_result.Enabled = true;
                        startAlgorithmB_opt.Enabled = true;
                        start_up_to_Algorihtm.Enabled = true;
                        computeTreshold.Enabled = true;
                    }

                    if (checkedListBox1.CheckedIndices[0] == 1)
                    {
                        computeCTS_bisim.Enabled = true;
                    }

                    #endregion
                    // Raised after the static state is set, so the picture is built against the
                    // matching modulus, preorder or BDD.
                    newImage(this, new ViewEvent_Selection(matrix_name, trashType, image.Checked, matrix_form));  // for visualisation
                }
                catch (Exception excep)
                {
                    MessageBox.Show("No entry. \n" + excep.ToString());
                }
            }
            else
            {
                startAlgorithmB_complete.Enabled = false;
                startAlgorithmB_result.Enabled = false;
                startAlgorithmB_opt.Enabled = false;
                start_up_to_Algorihtm.Enabled = false;
                computeTreshold.Enabled = false;
                computeCTS_bisim.Enabled = false;
            }
        }

        #region ClickEvents

        /// <summary>
        /// Same parsing as button2_Click; sets the third boolean from the image checkbox instead of
        /// the first.
        /// </summary>
        private void button5_Click_1(object sender, EventArgs e)
        {
            int matrix_form = checkedListBox1.CheckedIndices[0];
            if (listView1.SelectedItems.Count > 0)
            {
                try
                {
                    //Read inputs
                    string matrix_name = listView1.SelectedItems[0].Text;
                    int myIdx = listView1.SelectedItems[0].Index;
                    string inputType = listView1.Items[myIdx].SubItems[1].Text;
                    int indexModulo = inputType.IndexOf("-");
                    string trashType = inputType;
                    string secInput = inputType;
                    if (indexModulo > 0)
                    {
                        trashType = inputType.Substring(0, indexModulo);
                    }
                    secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                    if (trashType == MOD)
                    {
                        Modulo.modulo = Convert.ToInt32(secInput);
                    }
                    if (trashType == FL)
                    {
                        PreorderModel.getInstance.loadPreorder(secInput);
                    }

                    load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, false, false, image.Checked, false, false, false, 0));
                }
                catch (Exception excep)
                {
                    MessageBox.Show("No matirx exist. \n" + excep.ToString());
                }
            }
            else MessageBox.Show("Select a matrix");
        }

        /// <summary>
        /// Same parsing as button2_Click; sets the second boolean of ViewEvent_Algorithms.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            int matrix_form = checkedListBox1.CheckedIndices[0];
            if (listView1.SelectedItems.Count > 0)
            {
                try
                {
                    string matrix_name = listView1.SelectedItems[0].Text;
                    int myIdx = listView1.SelectedItems[0].Index;
                    string inputType = listView1.Items[myIdx].SubItems[1].Text;
                    int indexModulo = inputType.IndexOf("-");
                    string trashType = inputType;
                    string secInput = inputType;
                    if (indexModulo > 0)
                    {
                        trashType = inputType.Substring(0, indexModulo);
                    }
                    secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                    if (trashType == MOD)
                    {
                        Modulo.modulo = Convert.ToInt32(secInput);
                    }
                    if (trashType == FL)
                    {
                        PreorderModel.getInstance.loadPreorder(secInput);
                    }
                    load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, false, true, false, false, false, false, 0));
                }
                catch (Exception excep)
                {
                    MessageBox.Show("No matrix exists. \n" + excep.ToString());
                }
            }
            else MessageBox.Show("Select a matrix");
        }

        /// <summary>
        /// Starts the CTS bisimulation on the selected matrix (form 1).
        /// </summary>
        private void computeCTS_bisim_Click(object sender, EventArgs e)
        {
            // Reads the type from the selected item directly; uses the seven-argument
            // ViewEvent_Algorithms constructor with its fourth boolean set.
            int matrix_form = checkedListBox1.CheckedIndices[0];
            if (listView1.SelectedItems.Count > 0)
            {
                try
                {
                    string matrix_name = listView1.SelectedItems[0].Text;
                    string inputType = listView1.SelectedItems[0].SubItems[1].Text;
                    int indexModulo = inputType.IndexOf("-");
                    string trashType = inputType;
                    if (indexModulo > 0)
                    {
                        trashType = inputType.Substring(0, indexModulo);
                    }
                    string secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                    if (trashType == MOD)
                    {
                        Modulo.modulo = Convert.ToInt32(secInput);
                    }
                    if (trashType == FL)
                    {
                        PreorderModel.getInstance.loadPreorder(secInput);
                    }
                    load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, false, false, false, true));
                }
                catch (Exception excep)
                {
                    MessageBox.Show("No matrix exists. \n" + excep.ToString());
                }
            }
            else MessageBox.Show("Select a matrix");
        }

        /// <summary>
        /// Saves the content of the matrix box to a text file.
        /// </summary>
        private void saveResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Writes matrixBox2's text with a ".txt" extension added.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                sfd.FilterIndex = 2;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // If the name contains ".txt" anywhere, its last four characters are cut
                    // before ".txt" is appended: "out.txt" stays "out.txt", while "x" becomes
                    // "x.txt".
                    if (sfd.FileName.Contains(".txt"))
                    {
                        //make txt to fileName
                        sfd.FileName = sfd.FileName.Substring(0, sfd.FileName.Length - 4);
                    }
                    System.IO.File.WriteAllText(sfd.FileName + ".txt", matrixBox2.Text);
                }
            }
        }
        #endregion
        #region do_check_list
        #endregion
        #region ListViewClickEvents


        /// <summary>
        /// Reacts to any key, not only Delete: every selected item is removed from the model and
        /// from the list.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // The selection is copied first because removing items changes listView1.SelectedItems
            // while it would be enumerated.
            List<ListViewItem> ItemsToRemove = new List<ListViewItem>();
            for (int i = 0; i < listView1.SelectedItems.Count; i++)
            {
                ItemsToRemove.Add(listView1.SelectedItems[i]);
            }
            try
            {
                foreach (ListViewItem item in ItemsToRemove)
                {
                    string inputType = item.SubItems[1].Text;
                    // Only the type before the first "-" is sent, e.g. "Modulo-7" becomes
                    // "Modulo".
                    if (inputType.IndexOf("-") > 0) inputType = inputType.Substring(0, inputType.IndexOf("-"));
                    // An exception from the subscriber ends the loop silently, leaving the
                    // remaining items in place.
                    remove(this, new ViewEvent_Selection(item.SubItems[0].Text, inputType, false, checkedListBox1.CheckedIndices[0]));
                    listView1.Items.Remove(item);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Reads a non-negative start value from richTextBox1; a non-numeric value or an empty
        /// selection throws and is shown with the no-matrix message.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            int matrix_form = checkedListBox1.CheckedIndices[0];
            try
            {
                string matrix_name = listView1.SelectedItems[0].Text;
                uint starting_value = System.UInt32.Parse(this.richTextBox1.Text);
                int myIdx = listView1.SelectedItems[0].Index;
                string inputType = listView1.Items[myIdx].SubItems[1].Text;
                int indexModulo = inputType.IndexOf("-");
                string trashType = inputType;
                string secInput = inputType;
                if (indexModulo > 0)
                {
                    trashType = inputType.Substring(0, indexModulo);
                }
                secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                if (trashType == MOD)
                {
                    Modulo.modulo = Convert.ToInt32(secInput);
                }
                if (trashType == FL)
                {
                    PreorderModel.getInstance.loadPreorder(secInput);
                }
                // Sets the third boolean from the image checkbox and the sixth to true, and passes
                // the start value as the last argument.
                load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, false, false, image.Checked, false, false, true, starting_value));


            }
            catch (Exception excep)
            {
                MessageBox.Show("No matirx exist. \n" + excep.ToString());
            }
        }

        /// <summary>
        /// Sets the third boolean from the image checkbox and the fifth to true, with a start value
        /// of 0.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            int matrix_form = checkedListBox1.CheckedIndices[0];
            try
            {
                string matrix_name = listView1.SelectedItems[0].Text;
                int myIdx = listView1.SelectedItems[0].Index;
                string inputType = listView1.Items[myIdx].SubItems[1].Text;
                int indexModulo = inputType.IndexOf("-");
                string trashType = inputType;
                string secInput = inputType;
                if (indexModulo > 0)
                {
                    trashType = inputType.Substring(0, indexModulo);
                }
                secInput = inputType.Substring(indexModulo + 1, inputType.Length - indexModulo - 1);
                if (trashType == MOD)
                {
                    Modulo.modulo = Convert.ToInt32(secInput);
                }
                if (trashType == FL)
                {
                    PreorderModel.getInstance.loadPreorder(secInput);
                }
                load_and_compute(this, new ViewEvent_Algorithms(matrix_name, trashType, matrix_form, false, false, image.Checked, false, true, false, 0));


            }
            catch (Exception excep)
            {
                MessageBox.Show("No matirx exist. \n" + excep.ToString());
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Rebuilds the matrix list for the newly checked form and reloads the image.
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            update_ViewList();

        }

        /// <summary>
        /// Makes the two items behave like radio buttons. ItemCheck fires before the new state is
        /// applied, so CheckedItems still reflects the old state here.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked && checkedListBox1.CheckedItems.Count > 0)
            {
                // The handler is detached while the old item is unchecked so that this nested
                // change does not re-enter it.
                this.checkedListBox1.ItemCheck -= new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
                this.checkedListBox1.SetItemChecked(this.checkedListBox1.CheckedIndices[0], false);
                this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            }

            if (e.NewValue != CheckState.Checked && checkedListBox1.CheckedItems.Count == 1)
            {
                // Unchecking the only checked item checks the other one instead: (0 + 1) % 2 = 1
                // and (1 + 1) % 2 = 0, so a click on the checked item moves the check across.
                checkedListBox1.SetItemChecked((e.Index + 1) % 2, true); // only one item can be selected
            }
        }


    }
}
