/*
 * WinForms panel where the user builds a direct product for one class. A combo box offers semiring
 * names read from config files. Add appends the chosen name, or "Modulo-n", to the attributes list
 * and the list view, and the Delete key removes selected entries. After each change it raises
 * saveData1 tagged Constants.DP, which Controller1 forwards to DataModel.saveData. attributes is
 * the caller's own list, so edits show up there too.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Generator_2._0
{
    public class DirectProductPanel : System.Windows.Forms.Panel, IView1
    {

        private System.Windows.Forms.Panel panelMain;
        public List<string> attributes;
        private string classname;
        private System.Windows.Forms.Label infotext;
        private System.Windows.Forms.Label choose;
        private System.Windows.Forms.ComboBox possiblS;
        private System.Windows.Forms.Button add;
        public System.Windows.Forms.ListView directProductList;
        private System.Windows.Forms.ColumnHeader semiring;

        IController1 controller;
        public void setController(IController1 cont)
        {
            controller = cont;
        }

 public event ViewHandler1<IView1> saveData1;

        /// <summary>
        /// InitializeComponent must run first, because updateAttributes fills possiblS and
        /// updateView fills directProductList.
        /// </summary>
        public DirectProductPanel(List<string> userInput,string classname)
        {
            InitializeComponent();
            attributes = userInput;
            this.classname = classname;
            updateAttributes();
         updateView();
        }
        public void updateAttributes()
        {
            possiblS.Items.Clear();
            // Files are read relative to the working directory, and a missing one throws
            // FileNotFoundException. Duplicates are skipped, so the first file that lists a name
            // fixes its position.
            initSelections("config_main.txt");
            initSelections("config_ASR.txt");
            initSelections("config_field.txt");
            initSelections("config_DP.txt");
            initSelections("config_euclid.txt");
        }
        protected void initSelections(string filename)
        {
            String[] main = File.ReadAllLines(filename);
            foreach (string newelement in main)
            {
                // Each non-empty line loses its first and last character; for example, "#Real#"
                // yields "Real". A one-character line makes Substring throw
                // ArgumentOutOfRangeException.
                if (newelement.Length != 0)
                    if (!possiblS.Items.Contains(newelement.Substring(1, newelement.Length - 2)))
                        possiblS.Items.Add(newelement.Substring(1, newelement.Length - 2));
            }
        }

        #region designerCode

        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.infotext = new System.Windows.Forms.Label();
            this.choose = new System.Windows.Forms.Label();
            this.possiblS = new System.Windows.Forms.ComboBox();
            this.add = new System.Windows.Forms.Button();
            this.directProductList = new System.Windows.Forms.ListView();
            this.semiring = new System.Windows.Forms.ColumnHeader();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // infotext
            // 
            this.infotext.AutoSize = true;
            this.infotext.Location = new System.Drawing.Point(10, 14);
            this.infotext.Name = "infotext";
            this.infotext.Size = new System.Drawing.Size(217, 52);
            this.infotext.TabIndex = 0;
            this.infotext.Text = "Please follow this instructions to construct \r\nyour direct product:\r\n";
            // 
            // choose
            // 
            this.choose.AutoSize = true;
            this.choose.Location = new System.Drawing.Point(13, 101);
            this.choose.Name = "choose";
            this.choose.Size = new System.Drawing.Size(127, 13);
            this.choose.TabIndex = 2;
            this.choose.Text = "1. Choose your semirings:\r\n";
            // 
            // possiblS
            // 
            this.possiblS.FormattingEnabled = true;
            this.possiblS.Location = new System.Drawing.Point(13, 123);
            this.possiblS.Name = "pbossiblS";
            this.possiblS.Size = new System.Drawing.Size(121, 21);
            this.possiblS.TabIndex = 3;
            // 
            // add
            // 
            this.add.AutoSize = true;
            this.add.Location = new System.Drawing.Point(187, 115);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(40, 25);
            this.add.TabIndex = 6;
            this.add.Text = "Add";
            this.add.Click += new System.EventHandler(add_Click_1);
            // 
            // directProductList
            // 
            this.directProductList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.directProductList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.semiring});
            this.directProductList.GridLines = true;
            this.directProductList.HideSelection = false;
            this.directProductList.Location = new System.Drawing.Point(13, 150);
            this.directProductList.Name = "directProductList";
            this.directProductList.Scrollable = true;
            this.directProductList.Size = new System.Drawing.Size(180, 140);
            this.directProductList.TabIndex = 14;
            this.directProductList.UseCompatibleStateImageBehavior = false;
            this.directProductList.View = System.Windows.Forms.View.Details;
            this.directProductList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.directProductList_KeyDown);
            // 
            // semiring
            // 
            this.semiring.Text = "Semirings for direct product";
            this.semiring.Width = 175;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.infotext);
            this.panelMain.Controls.Add(this.choose);
            this.panelMain.Controls.Add(this.possiblS);
            this.panelMain.Controls.Add(this.add);
            this.panelMain.Controls.Add(this.directProductList);
            this.panelMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelMain.Location = new System.Drawing.Point(4, 4);
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None)); 
            this.panelMain.Name = "directProduct";
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.Size = new System.Drawing.Size(235, 310);
            this.panelMain.TabIndex = 0;

            this.Controls.Add(this.panelMain);
            this.Name = "Directproduct";
        }
        #endregion
        private void directProductList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Selected items are copied first, because removing from Items while walking
                // SelectedItems would change the collection being walked.
                List<ListViewItem> toRemove = new List<ListViewItem>();
                for (int i = 0; i < directProductList.SelectedItems.Count; i++)
                {
                    toRemove.Add(directProductList.SelectedItems[i]);
                }

                foreach (ListViewItem item in toRemove)
                {
                    directProductList.Items.Remove(item);
                    // List.Remove drops only the first equal string, so with duplicate entries one
                    // copy goes per removed row.
                    attributes.Remove(item.Text);
                }
                // With no subscriber, saveData1 is null and the call throws; the empty catch
                // swallows that and any save error.
                try
                {
                    saveData1(this, new ViewEventUpdateData(classname, Constants.DP, attributes, null));
                }
                catch { }
            }
        }

        private void add_Click_1(object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(classname))
            {
                if(possiblS.Text == "")
                {

                    MessageBox.Show("Choose a semiring!");
                    return;
                }
                string name = "";
                 // Convert.ToInt32 only validates the input; "7" becomes "Modulo-7". Text such as
                 // "abc" throws FormatException and shows the message, while empty input, as from
                 // Cancel, is skipped without a message.
                 if(possiblS.Text == "Modulo")
                {
                    name = Microsoft.VisualBasic.Interaction.InputBox("Please type in a modulo n for the remainder of the Euclidean division of an integer by n. ", "Input", "", -1, -1);
                    try
                    {
                        Convert.ToInt32(name);
                        ListViewItem attribute = new ListViewItem(possiblS.Text + "-" + name);
                        directProductList.Items.Add(attribute);
                        attributes.Add(possiblS.Text + "-" + name);
                    }
                    catch
                    {
                        if (name != "")
                            MessageBox.Show("Only digits are allowed!");
                    }
                }
                else
                {
                    ListViewItem attribute = new ListViewItem(possiblS.Text);
                    directProductList.Items.Add(attribute);
                    attributes.Add(possiblS.Text);
                }
                try
                {
                    saveData1(this, new ViewEventUpdateData(classname, Constants.DP, attributes, null));
                }
                catch { }
            }
            else
            {
                MessageBox.Show("No classname!", "Info", MessageBoxButtons.OK);
                return;
            }
        }

        /// <summary>
        /// Rebuilds the list view from attributes, one row per entry, each with a sub-item "mem0",
        /// "mem1" and so on by index.
        /// </summary>
        private void updateView()
        {
            directProductList.Items.Clear();
          for (int i=0; i < attributes.Count; i++)
            {
                ListViewItem item = new ListViewItem(attributes[i]);
                item.SubItems.Add("mem" + i);
                directProductList.Items.Add(item);
            }
        }


    }

}
