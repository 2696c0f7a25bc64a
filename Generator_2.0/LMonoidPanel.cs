/*
 * Builds the Windows Forms panel for the "Lattice-based" template. It has a basetype combobox
 * filled from config files, a list view of the chosen basetypes and one combobox per part, whose
 * control name is the key that part has in methods. Choosing a basetype appends it to attributes,
 * raises saveData1 with the panel's classname, attributes and methods, and regenerates the member
 * names. Writing a part goes through the base writeMethod and then saves the same way. While one
 * part is being edited, disableOtherComponents locks every other combobox on the panel until
 * activateAll unlocks them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Generator_2._0
{
    /// <summary>
    /// Panel of the "Lattice-based" template. The combobox names are the keys GeneratorLMonoid
    /// reads from methods; choosing, writing and checking the parts runs through the handlers of
    /// ArbitrarySRPanel.
    /// </summary>
    class LMonoidPanel : ArbitrarySRPanel, IView1
    {
        private Panel panelMain;
        private ComboBox comboBox1;

        private IController1 controller;
        public event ViewHandler1<IView1> saveData1;
        public void setController(IController1 cont) { controller = cont; }

        public LMonoidPanel(List<string> attributes, Dictionary<string, string> methods, string classname, RichTextBox sourceBox, TextBox info)
            : base(classname, sourceBox, info)
        {
            this.attributes = attributes;
            this.methods = methods;
            // InitializeComponent must run before updateAttributes, which clears and fills
            // comboBox1 and so needs it to exist.
            InitializeComponent();
            genMemberNames();
            updateAttributes();
            // Stored values are mapped back to the text of the combo named by their key, as
            // ArbitrarySRPanel.updateView does; any other value is written code.
            foreach (var item in methods)
                foreach (Control box in panelMain.Controls.Find(item.Key, false))
                    ((ComboBox)box).SelectedText = item.Value.Contains("Componentwise-Member") ? "Componentwise-Member"
                        : item.Value.Contains("Largest-Solution") ? "Largest-Solution" : "Write code";
        }

        protected override void initSelections(string filename)
        {
            foreach (string line in File.ReadAllLines(filename))
            {
                // Each non-empty line loses its first and last character, so a line "[abc]" adds
                // "abc". A one-character line makes Substring throw. Text already present from an
                // earlier file is skipped.
                if (line.Length > 0 && !comboBox1.Items.Contains(line.Substring(1, line.Length - 2)))
                    comboBox1.Items.Add(line.Substring(1, line.Length - 2));
            }
        }

        public override void updateAttributes()
        {
            // Clearing first lets repeated calls rebuild the list. The file order below sets the
            // item order, and a name found in several files keeps its first position.
            comboBox1.Items.Clear();
            initSelections("config_modules.txt");
            initSelections("config_ASR.txt");
            initSelections("config_field.txt");
            initSelections("config_DP.txt");
            initSelections("config_euclid.txt");
            initSelections("config_main.txt");
        }

        private void InitializeComponent()
        {
            this.panelMain = new Panel();

            Label label1 = new Label();
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(5, 15);
            label1.Text = "Semiring based on a lattice";
            this.panelMain.Controls.Add(label1);

            Label label2 = new Label();
            label2.AutoSize = true;
            label2.Font = label1.Font;
            label2.Location = new Point(5, 47);
            label2.Text = "Select basetype(s) :";
            this.panelMain.Controls.Add(label2);

            this.comboBox1 = new ComboBox();
            this.comboBox1.Location = new Point(135, 44);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(121, 21);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.MouseWheel += new MouseEventHandler(this.comboBox1_MouseWheel);
            this.panelMain.Controls.Add(this.comboBox1);

            this.name = new ColumnHeader();
            this.code = new ColumnHeader();
            this.name.Text = "Selected basetype(s):";
            this.name.Width = 130;
            this.code.Text = "Name:";
            this.code.Width = 100;
            this.listView1 = new ListView();
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.name, this.code });
            this.listView1.GridLines = true;
            this.listView1.Location = new Point(8, 71);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(248, 120);
            this.listView1.View = View.Details;
            this.panelMain.Controls.Add(this.listView1);

            object[] codeOrComponentwise = { "Write code", "Componentwise-Member" };
            object[] componentwise = { "Componentwise-Member" };
            object[] constructor = { "Componentwise-Member", "Write code" };
            addPart("Necessary parts:", null, 8, 205);
            addPart("Addition :", "Addition", 8, 230, codeOrComponentwise);
            addPart("Multiplication :", "Multiplication", 8, 260, codeOrComponentwise);
            addPart("Equal :", "==", 8, 290, codeOrComponentwise);
            addPart("Greater :", ">", 8, 320, codeOrComponentwise);
            addPart("Zero :", "Zero", 8, 350, componentwise);
            addPart("One :", "One", 8, 380, componentwise);
            addPart("Parts for the LinearCombination:", null, 275, 44);
            addPart("Division :", "Division", 275, 71, "Write code");
            addPart("LinearCombination(set,vec) :", "LinearCombi", 275, 121, "Write code", "Largest-Solution");
            addPart("Constructors (Default Componentwise):", null, 275, 205);
            addPart("Constructor(classname x) :", "Constructor(Module)", 275, 230, constructor);
            addPart("Constructor(selected attributes) :", "Constructor(attributes)", 275, 290, constructor);
            addPart("Constructor(string str) :", "Constructor(string)", 275, 350, constructor);

            this.panelMain.BackColor = SystemColors.GradientInactiveCaption;
            this.panelMain.Location = new Point(4, 6);
            this.panelMain.Name = "Lattice-based";
            this.panelMain.BorderStyle = BorderStyle.Fixed3D;
            this.panelMain.Size = new Size(530, 471);
            this.Controls.Add(this.panelMain);
            this.Name = "Lattice-based";
        }

        /// <summary>
        /// Adds a label and, when a key is given, a combobox named by that key. Without a key the
        /// label is a bold heading. In the right column the combobox goes below its label.
        /// </summary>
        private void addPart(string text, string key, int x, int y, params object[] items)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 pixels lower than y so its text lines up with the combobox text.
            label.Location = new Point(x, y + 3);
            label.Text = text;
            if (key == null)
                label.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.panelMain.Controls.Add(label);
            if (key == null)
                return;

            ComboBox comboBox = new ComboBox();
            comboBox.Items.AddRange(items);
            // Only the right column uses x > 8 (x = 275), so its combobox goes below the label.
            // For example, "Division :" at (275, 71) gives a combobox at (285, 96), while the left
            // column puts it beside the label at x + 90.
            comboBox.Location = x > 8 ? new Point(x + 10, y + 25) : new Point(x + 90, y);
            comboBox.Name = key;
            comboBox.Size = new Size(150, 21);
            comboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            comboBox.MouseWheel += new MouseEventHandler(this.comboBox1_MouseWheel);
            this.panelMain.Controls.Add(comboBox);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a classname nothing is added or saved, and the user only sees a message.
            if (classname != "")
            {
                attributes.Add(comboBox1.Text);
                save();
                genMemberNames();
            }
            else
                MessageBox.Show("No classname!", "Info", MessageBoxButtons.OK);
        }

        private void save()
        {
            try
            {
                // With no subscriber saveData1 is null and Invoke throws; that exception, and any
                // thrown by a handler, is swallowed here, so a failed save is silent.
                saveData1.Invoke(this, new ViewEventUpdateData(classname, "Lattice-based", attributes, methods));
            }
            catch { }
        }

        /// <summary>
        /// The base class stores the part in methods; the save then goes to the Lattice-based
        /// model.
        /// </summary>
        public override void writeMethod(string text, string box, Control sender)
        {
            base.writeMethod(text, box, sender);
            save();
        }

        public override void disableOtherComponents(ComboBox sender)
        {
            foreach (Control controle in panelMain.Controls)
            {
                if (controle is ComboBox && controle != sender)
                    controle.Enabled = false;
            }
            // active is kept so activateAll can clear it; setParameterInfo is given the combobox
            // being edited.
            active = sender;
            this.setParameterInfo(active);
        }

        public override void activateAll()
        {
            foreach (Control controle in panelMain.Controls)
            {
                if (controle is ComboBox)
                    controle.Enabled = true;
            }
            active = null;
            // Re-enabling the comboboxes also disables the source box, ending any edit in
            // progress.
            this.sourcebox.Enabled = false;
        }

        /// <summary>
        /// The base checks +, *, ==, Zero, One and the LinearCombination and fills in the
        /// constructors that Zero and One call; a lattice also needs its order >.
        /// </summary>
        public override bool checkallRequirements()
        {
            // This check short-circuits, so without ">" the base requirements are never checked.
            if (!methods.ContainsKey(">"))
                return false;
            return base.checkallRequirements();
        }
    }
}
