/*
 * Builds the definition of a field-of-fractions class. Base types are picked from a dropdown
 * filled from three config files and listed with generated member names, and each of five
 * operators gets an implementation choice. Base-type picks and deletions change the attributes
 * list and raise saveData1 tagged "Field". Operator choices go through writeMethod into the
 * methods dictionary, keyed by combobox Name, and raise it tagged "Field-OfFraction". Choosing
 * "Write code" locks the other comboboxes and enables the source box until activateAll releases
 * them. Both handlers need classname to be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic;

namespace Generator_2._0
{
    class FieldPanel : ArbitrarySRPanel, IView1
    {
        //Values 
        protected Panel panelMain;
        protected Label label3;
        protected ComboBox comboBox1;
        public ColumnHeader name;
        protected Label label5;
        protected Label label7;
        protected ComboBox comboBox2;
        protected ComboBox comboBox3;
        protected ComboBox comboBox4;
        protected ComboBox comboBox5;
        protected Label label6;
        protected Label label8;
        protected Label label9;
        protected ComboBox comboBox6;
        protected Label label6a;
        protected Label euclideanrings;

        protected IController1 controller;
        public event ViewHandler1<IView1> saveData1;
        public void setController(IController1 cont) { controller = cont; }


        public FieldPanel() { }

        public FieldPanel(List<string> attributes, Dictionary<string, string> methods, RichTextBox sourceBox, string name, TextBox info)
            : base(name, sourceBox, info)
        {
            // The caller's list and dictionary are stored as references, not copied, so every
            // later Add or Remove here is visible through the caller's objects.
            this.attributes = attributes;
            this.methods = methods;
            // InitializeComponent runs before updateView and updateAttributes because both fill
            // controls (listView1, comboBox1) that it creates.
            InitializeComponent();
            updateView();
            updateAttributes();
        }

        /// <summary>
        /// The file name is a relative path, so each config file is looked up in the working
        /// directory. Exceptions from File.ReadAllLines are not caught here.
        /// </summary>
        protected override void initSelections(string filename)
        {
           
            string[] const_Int = File.ReadAllLines(filename);

            // Only entries from config_field.txt are wrapped as "Polynom<...>". Entries from the
            // other two files are offered with just their delimiters stripped.
            if (filename == "config_field.txt")
            {
                foreach (string entry in const_Int)
                {
                    if (entry.Length != 0)
                    {
                        // Config entries are wrapped in one delimiter character on each side,
                        // which Substring strips. For example, "#int#" becomes "int" and is then
                        // offered as "Polynom<int>". An entry of length 1 would throw here.
                        if (!comboBox1.Items.Contains("Polynom<" + entry.Substring(1, entry.Length - 2) + ">"))
                        {
                            comboBox1.Items.Add("Polynom<" + entry.Substring(1, entry.Length - 2) + ">");
                        }
                    }
                }
            }
            else
            {
                foreach (string entry in const_Int)
                {
                    // "#uint#" and entries containing "Vector" are never offered as base types.
                    // The Contains check keeps duplicates across the three files out of the list.
                    if (entry != "" && entry != "#uint#" && !entry.Contains("Vector"))
                    {
                        if (!comboBox1.Items.Contains(entry.Substring(1, entry.Length - 2)))
                        {
                            comboBox1.Items.Add(entry.Substring(1, entry.Length - 2));
                        }
                    }
                }
            }
        }

        public override void updateAttributes()
        {
            // The list is rebuilt from scratch, so a config file edited since the last call is
            // picked up. The order of the three files fixes the order of the items.
            this.comboBox1.Items.Clear();
            initSelections("config_modules.txt");
            initSelections("config_field.txt");
            initSelections("config_euclid.txt");
        }

        /// <summary>
        /// The Name of each operator combobox ("Addition", "Multiplication", "==", "Subtraction",
        /// "Division") is the key stored in methods. Renaming one changes which entry it reads and
        /// overwrites.
        /// </summary>
        protected void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox 
            // 

            this.euclideanrings = new System.Windows.Forms.Label();
            this.euclideanrings.AutoSize = true;
            this.euclideanrings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.euclideanrings.Location = new System.Drawing.Point(5, 15);
            this.euclideanrings.Name = "euclid";
            this.euclideanrings.Size = new System.Drawing.Size(111, 13);
            this.euclideanrings.TabIndex = 4;
            this.euclideanrings.Text = "Field of fraction based on euclidean rings";

            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(122, 44);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(110, 21);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.comboBox1_MouseWheel);

            ToolTip t1 = new ToolTip();
            t1.SetToolTip(this.comboBox1, "Searching for another Module? First use FreeModules");
            // 
            // Label
            // 
            this.label3 = new System.Windows.Forms.Label();
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Select basetype :";
            // 
            // ListView
            // 
            this.listView1 = new System.Windows.Forms.ListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.code = new System.Windows.Forms.ColumnHeader();
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name});
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.code});
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 71);
            this.listView1.Name = "listView1";
            this.listView1.Scrollable = true;
            this.listView1.Size = new System.Drawing.Size(224, 93);
            this.listView1.TabIndex = 15;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // ColumnHeader
            // 
            this.name.Tag = "";
            this.name.Text = "Selected basetype:";
            this.name.Width = 130;

            code.Tag = "";
            code.Text = "Name:";
            code.Width = 100;
            // 
            // Label for operators
            // 
            this.label5 = new System.Windows.Forms.Label();
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(166, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Define necessary operators:";
            // 
            // Labelfor Addition
            // 
            this.label6 = new System.Windows.Forms.Label();
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Addition :"; 
            // 
            // Labelfor Multiplication
            // 
            this.label7 = new System.Windows.Forms.Label();
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 231);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Multiplication :";            
            // 
            // comboboxfor addition
            // 
            ToolTip t2 = new ToolTip();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox2.Location = new System.Drawing.Point(85, 203);
            this.comboBox2.Name = "Addition";
            this.comboBox2.Size = new System.Drawing.Size(120, 20);
            this.comboBox2.TabIndex = 20;
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            t2.SetToolTip(this.comboBox2, "If you want to use copy from SourceBox, first press on Help how to use it!");
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboboxfor multiplication
            // 
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox3.Location = new System.Drawing.Point(85, 228);
            this.comboBox3.Name = "Multiplication";
            this.comboBox3.Size = new System.Drawing.Size(120, 20);
            this.comboBox3.TabIndex = 21;
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            this.label8 = new System.Windows.Forms.Label();
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 256);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Equal :";

            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox4.Location = new System.Drawing.Point(85, 253);
            this.comboBox4.Name = "==";
            this.comboBox4.Size = new System.Drawing.Size(120, 20);
            this.comboBox4.TabIndex = 23;
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            // label for operator -

            this.label9 = new System.Windows.Forms.Label();
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 281);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Subtraction :";


            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox5.Location = new System.Drawing.Point(85, 280);
            this.comboBox5.Name = "Subtraction";
            this.comboBox5.Size = new System.Drawing.Size(120, 20);
            this.comboBox5.TabIndex = 26;
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            //label for division
            this.label6a = new System.Windows.Forms.Label();
            this.label6a.AutoSize = true;
            this.label6a.Location = new System.Drawing.Point(8, 308);
            this.label6a.Name = "label6a";
            this.label6a.Size = new System.Drawing.Size(61, 13);
            this.label6a.TabIndex = 25;
            this.label6a.Text = "Division :";

            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox6.Location = new System.Drawing.Point(85, 309);
            this.comboBox6.Name = "Division";
            this.comboBox6.Size = new System.Drawing.Size(120, 20);
            this.comboBox6.TabIndex = 26;
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            // 
            // Panelmain
            // 
            this.panelMain.Controls.Add(this.comboBox1);
            this.panelMain.Controls.Add(this.label3);
            this.panelMain.Controls.Add(this.listView1);
            this.panelMain.Controls.Add(this.label5);
            this.panelMain.Controls.Add(this.label6);

            this.panelMain.Controls.Add(this.comboBox2);
            this.panelMain.Controls.Add(this.label7);
            this.panelMain.Controls.Add(this.comboBox2);
            this.panelMain.Controls.Add(this.comboBox3);

            this.panelMain.Controls.Add(this.label8);
            this.panelMain.Controls.Add(this.comboBox4);

            this.panelMain.Controls.Add(this.label9);
            this.panelMain.Controls.Add(this.comboBox5);

            this.panelMain.Controls.Add(this.label6a);
            this.panelMain.Controls.Add(this.comboBox6);

            this.panelMain.Controls.Add(this.euclideanrings);

            this.panelMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelMain.Location = new System.Drawing.Point(4, 6);
            this.panelMain.Name = "Field";
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMain.Size = new System.Drawing.Size(260, 340);
            this.panelMain.TabIndex = 0;
            this.panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // How to manage Controls
            // 
            this.Controls.Add(this.panelMain);
            this.Name = "Field";
        }

        /// <summary>
        /// With no classname, the selection is undone by setting SelectedIndex to -1. The handler
        /// is detached during that change so the reset does not re-enter this method and show the
        /// message a second time.
        /// </summary>
        protected override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.classname))
            {
                // Any other item, here "Componentwise-Member", is stored directly as the
                // operator's text. For example, choosing it in the Addition box gives
                // methods["Addition"] = "Componentwise-Member".
                if (((ComboBox)sender).Text == "Write code")
                {
                    disableOtherComponents((ComboBox)sender);
                    this.sourcebox.Enabled = true;
                    string key = ((ComboBox)sender).Name;
                    // Previously stored code for this operator is loaded into the source box for
                    // editing. The combobox Name serves as the key into methods.
                    if (methods.Keys.Contains(key))
                    {
                        // Clearing first makes the box hold only the stored code. If nothing is
                        // stored for the key, the box keeps its current contents.
                        this.sourcebox.Clear();
                        this.sourcebox.AppendText(methods[((ComboBox)sender).Name]);
                    }
                }
                else writeMethod(((ComboBox)sender).Text, ((ComboBox)sender).Name, (ComboBox)sender);
            }
            else
            {
                ((ComboBox)sender).SelectedIndexChanged -= comboBox_SelectedIndexChanged;
                ((ComboBox)sender).SelectedIndex = -1;
                ((ComboBox)sender).SelectedIndexChanged += comboBox_SelectedIndexChanged;
                MessageBox.Show("First define a classname!", "Info", MessageBoxButtons.OK);
            }
        }

        public override void writeMethod(string text, string box, Control sender)
        {
            if (text != "" && attributes.Count > 0)
            {
                // Each operator is stored under its combobox Name, so choosing it again replaces
                // the entry only after a Yes answer.
                if (methods.Keys.Contains(box))
                {
                    MsgBoxResult WeatherSelection = Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", MsgBoxStyle.YesNo, "Override");
                    // Answering No keeps the old entry, yet saveData1 is still raised below with
                    // the unchanged methods.
                    if (WeatherSelection == MsgBoxResult.Yes)
                        methods[box] = text;
                }
                else
                    methods.Add(box, text);

                try
                {
                    // Exceptions from the handler, including a null event when no subscriber is
                    // attached, are swallowed.
                    saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field-OfFraction", attributes, methods));
                }
                catch { }
                
            }
            else
            {
                // Base types are checked first, so with none selected the basetype message wins
                // even when text is empty.
                if (attributes.Count == 0)
                    MessageBox.Show("First define the basetypes of the semiring-class!", "Info", MessageBoxButtons.OK);
                else
                    MessageBox.Show("Press Help for information how to use the sourceBox!", "Info", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Only comboboxes that are direct children of panelMain are disabled, and the sender stays
        /// enabled so its choice can still change.
        /// </summary>
        public override void disableOtherComponents(ComboBox sender)
        {
            foreach (Control controle in panelMain.Controls)
            {
                if (controle is ComboBox && controle != sender)
                {
                    ((ComboBox)controle).Enabled = false;
                }
            }
            // The active combobox is recorded so that activateAll can later clear it and re-enable
            // every combobox.
            active = sender;
            this.setParameterInfo(active);
        }

        /// <summary>
        /// This reverses disableOtherComponents: every panelMain combobox is re-enabled, active is
        /// cleared and the source box is locked again.
        /// </summary>
        public override void activateAll()
        {
            foreach (Control controle in panelMain.Controls)
            {
                if (controle is ComboBox)
                {
                    ((ComboBox)controle).Enabled = true;
                }
            }
            active = null;
            this.sourcebox.Enabled = false;
        }

        //ComboBox selection

        protected virtual void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (classname != "")
            {
                // Each selection appends the type, even when it is already present. Member names
                // come from list positions, so duplicates get distinct names.
                attributes.Add(comboBox1.Text);
                try
                {
                    // Unlike writeMethod, failures from the handler here are shown to the user.
                    // The list view is rebuilt afterwards either way.
                    saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field", attributes, methods));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Info", MessageBoxButtons.OK);
                }
                genMemberNames();
            }
            else
            {
                MessageBox.Show("No classname!", "Info", MessageBoxButtons.OK);
            }
        }

        //ListView selection

        protected virtual void listView1_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Delete)
            {
                // The selected rows are copied out first because removing from listView1.Items
                // while indexing SelectedItems would shift that collection and skip rows.
                List<ListViewItem> del = new List<ListViewItem>();
                for (int i = 0; i < listView1.SelectedItems.Count; ++i)
                {
                    del.Add(listView1.SelectedItems[i]);
                }

                foreach (var item in del)
                {
                    listView1.Items.Remove(item);
                    // List.Remove drops only the first matching type, so one duplicate is removed
                    // for each deleted row.
                    attributes.Remove(item.Text);
                }
                
                try
                {
                    saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field", attributes, methods));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Info", MessageBoxButtons.OK);
                }

                // This rebuilds all rows after a deletion. The remaining types are renumbered,
                // so "mem" names shift after a deletion.
                genMemberNames();
            }
        } 

        /// <summary>
        /// The list view is cleared and refilled from attributes, so it always has one row per
        /// entry in the same order, duplicates included.
        /// </summary>
        protected virtual void genMemberNames()
        {
            this.listView1.Items.Clear();
            for (int i = 0; i < this.attributes.Count; ++i)
            {
                ListViewItem addition = new ListViewItem(this.attributes[i]);
                // The generated member name is the position in attributes. For example, the third
                // base type becomes "mem2".
                addition.SubItems.Add("mem" + i);
                this.listView1.Items.Add(addition);
            }
        }

        /// <summary>
        /// At construction this shows the base types already present in the attributes list passed
        /// in.
        /// </summary>
        protected void updateView()
        {
            genMemberNames();
        }

        /// <summary>
        /// For example, two base types with Addition, Multiplication, ==, Subtraction and Division
        /// all stored gives five entries and passes. With only four stored it fails.
        /// </summary>
        public override bool checkallRequirements()
        {
            // Only five operator entries are counted, not which ones. With no base types selected,
            // the requirements count as met.
            if (attributes.Count() > 0)
            if (methods.Count() < 5)
                return false;


            return true;
        }
    }
}
