/*
 * Builds a Windows Forms panel for defining a field class: a drop-down of base types read from
 * three config files, a list of the chosen members, and five operator drop-downs. Choosing a base
 * type appends it to the attributes list given to the constructor. Choosing an operator option
 * stores it in the methods dictionary, keyed by that drop-down's Name. Each change raises
 * saveData1 with the class name, attributes and methods, then the member list is rebuilt from
 * attributes. A class name must be set before either kind of drop-down takes effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace Generator_2._0
{
    class FieldPanel : ArbitrarySRPanel, IView1
    {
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
        /// <summary>
        /// Bold heading label at the top of panelMain.
        /// </summary>
        protected Label euclideanrings;

        /// <summary>
        /// Set only through setController; nothing else in this class reads it.
        /// </summary>
        protected IController1 controller;

        /// <summary>
        /// Raised with a ViewEventUpdateData carrying the class name, a kind string ("Field" or
        /// "Field-OfFraction"), attributes and methods.
        /// </summary>
        public virtual event ViewHandler1<IView1> saveData1;

        public void setController(IController1 cont)
        {
            controller = cont;
        }

        /// <summary>
        /// Creates no controls, so the members that use panelMain, comboBox1 or listView1 cannot be
        /// used on an instance built this way.
        /// </summary>
        public FieldPanel() { }

        /// <summary>
        /// Stores attributes and methods before InitializeComponent, because updateView reads
        /// attributes into listView1 and updateAttributes fills comboBox1, and both controls exist
        /// only after InitializeComponent.
        /// </summary>
        public FieldPanel(List<string> attributes, Dictionary<string, string> methods, RichTextBox sourceBox, string name, TextBox info)
            : base(name, sourceBox, info)
        {
            this.attributes = attributes;
            this.methods = methods;
            InitializeComponent();
            updateView();
            updateAttributes();
        }

        protected override void initSelections(string filename)
        {

            // The field file turns each line into a polynomial entry, while the other files add
            // the line itself. In both cases the first and last characters are stripped, so "[X]"
            // becomes "Polynom<X>" or "X".
            string[] filedata = File.ReadAllLines(@filename);
            if (filename == "config_field.txt")
            {
                foreach (string line in filedata)
                {
                    if (line.Length != 0 && !comboBox1.Items.Contains("Polynom<" + line.Substring(1, line.Length - 2) + ">"))
                    {
                        comboBox1.Items.Add("Polynom<" + line.Substring(1, line.Length - 2) + ">");
                    }
                }
                // Returning here keeps field lines out of the bare-name loop below.
                return;
            }
            foreach (string line in filedata)
            {
                // Lines from the module and euclid files go in as bare inner names, except
                // "#uint#" and any vector type. As in the field file, empty lines are skipped.
                if (line.Length != 0 && !comboBox1.Items.Contains(line.Substring(1, line.Length - 2)) && line != "#uint#" && !line.Contains("Vector") && !comboBox1.Items.Contains(line.Substring(1, line.Length - 2)))
                {
                    comboBox1.Items.Add(line.Substring(1, line.Length - 2));
                }
            }
        }

        /// <summary>
        /// Rebuilds comboBox1 from scratch in module, field, euclid order, which is the order
        /// entries appear; later duplicates are dropped by the Contains checks.
        /// </summary>
        public override void updateAttributes()
        {
            comboBox1.Items.Clear();
            initSelections("config_modules.txt");
            initSelections("config_field.txt");
            initSelections("config_euclid.txt");
        }

        protected void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // euclideanrings
            // 

            this.euclideanrings = new Label();
            this.euclideanrings.AutoSize = true;
            this.euclideanrings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.euclideanrings.Location = new System.Drawing.Point(5, 15);
            this.euclideanrings.Name = "euclid";
            this.euclideanrings.Size = new System.Drawing.Size(111, 13);
            this.euclideanrings.TabIndex = 4;
            this.euclideanrings.Text = "Field of fraction based on euclidean rings";

            // 
            // comboBox1
            // 

            this.comboBox1 = new ComboBox();
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(122, 44);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(110, 21);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.MouseWheel += new MouseEventHandler(this.comboBox1_MouseWheel);

            ToolTip fT = new ToolTip();
            fT.SetToolTip(this.comboBox1, "Searching for another Module? First use FreeModules");

            //
            // label3
            //

            this.label3 = new Label();
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Select members :";

            //
            // listview1
            //

            listView1 = new System.Windows.Forms.ListView();
            name = new ColumnHeader();
            code = new ColumnHeader();
            this.listView1.Anchor = AnchorStyles.Top;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.name, this.code });
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(8, 71);
            this.listView1.Name = "listView1";
            this.listView1.Scrollable = true;
            this.listView1.Size = new Size(224, 93);
            this.listView1.TabIndex = 15;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.KeyDown += new KeyEventHandler(this.listView1_KeyDown);

            name.Tag = "";
            name.Text = "Selected Members:";
            name.Width = 130;
            code.Tag = "";
            code.Text = "Name:";
            code.Width = 100;

            // 
            // label5
            // 

            this.label5 = new Label();
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(166, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Define necessary operators:";

            //
            // label6
            //

            this.label6 = new Label();
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Addition :";

            // 
            // label7
            // 

            this.label7 = new Label();
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 231);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Multiplication :";

            ToolTip t = new ToolTip();

            //
            // comboBox2
            //

            this.comboBox2 = new ComboBox();
            this.comboBox2.Location = new System.Drawing.Point(85, 203);
            this.comboBox2.Name = "Addition";
            this.comboBox2.Size = new System.Drawing.Size(120, 20);
            this.comboBox2.TabIndex = 20;
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Items.AddRange(new object[] {
            "Write code", "Componentwise-Member"});
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            t.SetToolTip(this.comboBox2, "If you want to use copy from SourceBox, first press on Help how to use it!");

            //
            // comboBox3
            //

            this.comboBox3 = new ComboBox();
            this.comboBox3.Location = new System.Drawing.Point(85, 228);
            this.comboBox3.Name = "Multiplication";
            this.comboBox3.Size = new System.Drawing.Size(120, 20);
            this.comboBox3.TabIndex = 21;
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.Items.AddRange(new object[] {
            "Write code", "Componentwise-Member" });

            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            //
            // label8
            //

            this.label8 = new Label();
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 256);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Equal :";

            //
            // comboBox4
            //

            this.comboBox4 = new ComboBox();
            this.comboBox4.Location = new System.Drawing.Point(85, 253);
            this.comboBox4.Name = "==";
            this.comboBox4.Size = new System.Drawing.Size(120, 20);
            this.comboBox4.TabIndex = 23;
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.Items.AddRange(new object[] {
            "Write code", "Componentwise-Member" });

            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            //
            // label9
            //

            this.label9 = new Label();
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 281);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Subtraction :";

            //
            // comboBox5
            //

            this.comboBox5 = new ComboBox();
            this.comboBox5.Location = new System.Drawing.Point(85, 280);
            this.comboBox5.Name = "Subtraction";
            this.comboBox5.Size = new System.Drawing.Size(120, 20);
            this.comboBox5.TabIndex = 26;
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.Items.AddRange(new object[] {
            "Write code", "Componentwise-Member" });

            this.comboBox5.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            //
            // label6a
            //

            this.label6a = new Label();
            this.label6a.AutoSize = true;
            this.label6a.Location = new System.Drawing.Point(8, 308);
            this.label6a.Name = "label6a";
            this.label6a.Size = new System.Drawing.Size(61, 13);
            this.label6a.TabIndex = 25;
            this.label6a.Text = "Division :";

            //
            // comboBox6
            //

            this.comboBox6 = new ComboBox();
            this.comboBox6.Location = new System.Drawing.Point(85, 309);
            this.comboBox6.Name = "Division";
            this.comboBox6.Size = new System.Drawing.Size(120, 20);
            this.comboBox6.TabIndex = 26;
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.Items.AddRange(new object[] {
            "Write code", "Componentwise-Member" });

            this.comboBox6.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            // 
            // panelMain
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
            this.panelMain.BorderStyle = BorderStyle.Fixed3D;
            this.panelMain.Size = new System.Drawing.Size(260, 340);
            this.panelMain.TabIndex = 0;
            this.panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Controls.Add(this.panelMain);
            this.Name = "Field";
        }

        protected override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every operator drop-down shares this handler; the sender's Name ("Addition",
            // "Multiplication", "==", "Subtraction", "Division") is the methods key.
            if (!String.IsNullOrEmpty(classname))
            {
                if (((ComboBox)sender).Text == "Write code")
                {
                    // "Write code" locks the other drop-downs and opens the source box, preloading
                    // any text already stored under this key.
                    disableOtherComponents((ComboBox)sender);
                    this.sourcebox.Enabled = true;
                    string name = ((ComboBox)sender).Name;
                    if (methods.Keys.Contains(name))
                    {
                        sourcebox.Clear();
                        sourcebox.AppendText(methods[((ComboBox)sender).Name]);
                    }
                    return;
                }
                else
                {
                    writeMethod(((ComboBox)sender).Text, ((ComboBox)sender).Name, (ComboBox)sender);
                }
            }
            else
            {
                // Resetting SelectedIndex to -1 raises this event again; this guard makes that
                // second call return, so the message shows only once.
                if (((ComboBox)sender).SelectedIndex == -1) return;
                ((ComboBox)sender).SelectedIndex = -1;
                MessageBox.Show("First define a classname!", "Info", MessageBoxButtons.OK);
            }
        }

        public override void writeMethod(string text, string box, ComboBox sender)
        {
            // An empty selection or no base types yet stores nothing.
            if (text != "" && attributes.Count > 0)
            {
                if (methods.Keys.Contains(box))
                {
                    // Existing entries change only on Yes, but saveData1 is raised either way.
                    MsgBoxResult result = Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", MsgBoxStyle.YesNo, "Override");
                    if (result == MsgBoxResult.Yes)
                    {
                        methods[box] = text;
                    }

                }
                else
                {
                    methods.Add(box, text);
                }
                try
                {
                    // Exceptions from the handlers, or from a null event, are swallowed.
                    this.saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field-OfFraction", attributes, methods));
                }
                catch { }
            }
            else
            {
                if (attributes.Count == 0)
                {
                    MessageBox.Show("First define the basetypes of the semiring-class!", "Info", MessageBoxButtons.OK);
                    return;
                }
                MessageBox.Show("Press Help for information how to use the sourceBox!", "Info", MessageBoxButtons.OK);
            }
        }

        public override void disableOtherComponents(ComboBox sender)
        {
            // Only controls directly inside panelMain are affected; active remembers the one left
            // enabled until activateAll clears it.
            foreach (Control c in this.panelMain.Controls)
            {
                if (c is ComboBox)
                {
                    if (c != sender)
                        ((ComboBox)c).Enabled = false;
                }
            }
            active = sender;
            setParameterInfo(active);
        }

        public override void activateAll()
        {
            foreach (Control c in this.panelMain.Controls)
            {
                if (c is ComboBox)
                    ((ComboBox)c).Enabled = true;
            }
            active = null;
            sourcebox.Enabled = false;
        }

        protected virtual void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (classname != "")
            {
                // Adds the type even if it is already listed, so the same type can back several
                // members.
                attributes.Add(comboBox1.Text);
                try
                {
                    this.saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field", attributes, methods));
                    genMemberNames();
                }
                catch { }
                genMemberNames();
                return;
            }
            MessageBox.Show("No classname!", "Info", MessageBoxButtons.OK);
        }

        protected virtual void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                List<ListViewItem> items = new List<ListViewItem>();
                // Selected items are copied first because removing from listView1.Items while
                // walking SelectedItems would change that collection mid-loop.
                for (int i = 0; i < listView1.SelectedItems.Count; i++)
                {
                    items.Add(this.listView1.SelectedItems[i]);
                }

                foreach (ListViewItem item in items)
                {
                    listView1.Items.Remove(item);
                    // Removes the first attribute with that text, which matters when one type
                    // appears more than once.
                    attributes.Remove(item.Text);
                }
                try
                {
                    this.saveData1.Invoke(this, new ViewEventUpdateData(classname, "Field", attributes, methods));
                }
                catch { }
                genMemberNames();
            }
        }

        protected void genMemberNames()
        {
            listView1.Items.Clear();
            // Member names follow list position, so attributes [A, B] give mem0 and mem1. After
            // deleting A, B becomes mem0.
            for (int i = 0; i < attributes.Count; i++)
            {
                ListViewItem item = new ListViewItem(attributes[i]);
                item.SubItems.Add("mem" + i);
                this.listView1.Items.Add(item);
            }
        }

        protected void updateView()
        {
            genMemberNames();
        }

        public override bool checkallRequirements()
        {
            if (attributes.Count() > 0)
            {
                // Five matches the five operator drop-downs. With no members, the check passes
                // even if no methods are defined.
                int requireditems = 5;
                if (methods.Count() < requireditems)
                    return false;
            }
            return true;
        }
    }
}
