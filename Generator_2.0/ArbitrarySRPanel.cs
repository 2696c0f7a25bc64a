/*
 * A Windows Forms panel where the user builds a class from base types: types are picked from
 * config files into the shared attributes list, and each operation or constructor is bound either
 * to a ready-made strategy or to code written in a shared rich text box. Optional methods with
 * their own signatures are kept in two parallel dictionaries. All edits go straight into the
 * caller's collections, and each change raises saveData2 with a fresh ViewEventUpdateDataFree
 * holding those collections and the four structure flags. Picking "Write code" locks the other
 * combo boxes through disableOtherComponents and makes the chosen one active until activateAll
 * ends the edit. checkallRequirements then checks the stored keys before the class can be used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Generator_2._0
{

    /// <summary>
    /// A view that holds the editing controls and the shared model collections, and reports every
    /// change by raising saveData2 rather than by calling the controller directly.
    /// </summary>
    class ArbitrarySRPanel : Panel, IView2
    {
        /// <summary>
        /// Outer container for the title, base-type controls and optional-part combos;
        /// disableOtherPanels, disableOtherComponents and activateAll walk its Controls together
        /// with panel2 and, in two of them, panel3.
        /// </summary>
        private Panel panelMain;       
        /// <summary>
        /// Parameter types for the optional method being defined, each followed by a comma; built
        /// by addPara_Click, emptied by reset_Click, and read by setParameterInfo and writeMethod.
        /// </summary>
        private string parameterstring;
        protected string classname;
        protected RichTextBox sourcebox;
        /// <summary>
        /// The control whose part is being edited: a combo box after disableOtherComponents, the
        /// ret text box after disableOtherPanels, and null after activateAll.
        /// </summary>
        protected Control active;
        protected TextBox functionInfo;
        private IController2 controller;
        private bool modul;
        private bool sr;
        private bool field;
        private bool euclid;
        protected ComboBox constructorInput;
        protected Button constructor;
        protected ComboBox constructorSelect;
        protected ListView listView1;
        private Label label3;
        private CheckedListBox checkedListBox1;
        private ColumnHeader selected;
        private ComboBox comboBox1;
        private Label label2;
        private Label label1;
        private Label label6;
        private Label label5;
        private ComboBox mul;
        private ComboBox plus;
        private Label label4;
        private ComboBox one;
        private Label label7;
        private ComboBox zero;
        private Label Zerolabel;
        private Panel panel2;
        private ComboBox equal;
        private Label label8;
        private ComboBox div;
        private Label label11;
        private ComboBox minus;
        private Label label10;
        private Label label9;
        private ComboBox linCombi;
        private Label label12;
        private Panel panel3;
        private Label label13;
        private ListView listView2;
        private Button addPara;
        private TextBox textBox1;
        private TextBox ret;
        private TextBox parameters;
        private Label label16;
        private Label label15;
        private Label label14;
        private Button button2;
        private Button reset;
        /// <summary>
        /// Base types in component order; position i becomes member name "mem" + i in
        /// genMemberNames.
        /// </summary>
        protected List<string> attributes;
        /// <summary>
        /// Maps a part key, taken from a combo box Name or a constructor key such as
        /// "Constructor(Module)", to the chosen strategy text or to code that is loaded back into
        /// the source box.
        /// </summary>
        protected Dictionary<string, string> methods;
        /// <summary>
        /// Maps an optional method name to its source code; kept key-for-key in step with
        /// optionalinfo.
        /// </summary>
        private Dictionary<string, string> optional;
        private Dictionary<string, List<string>> optionalinfo;
        public ColumnHeader name;
        public ColumnHeader code;
        private ColumnHeader methodname;
        private ColumnHeader paras;
        private ColumnHeader rettype;
        private ComboBox comboBox2;
        private Label label17;

        /// <summary>
        /// Builds only the controls; the collections and the source box stay null, so methods that
        /// read them cannot be used on an instance made this way.
        /// </summary>
        public ArbitrarySRPanel()
        {
        InitializeComponent();
        }
        /// <summary>
        /// Stores the class name and editors but never calls InitializeComponent, so every control
        /// field stays null after this constructor.
        /// </summary>
        public ArbitrarySRPanel(string classname, RichTextBox box,TextBox info)
        {
            this.classname = classname;
            sourcebox = box;
            sourcebox.Enabled = false;
            functionInfo = info;
        }

        /// <summary>
        /// The lists and dictionaries are stored by reference, not copied. Every edit made in this
        /// panel changes the caller's collections directly, and the same instances are passed back
        /// on each save.
        /// </summary>
        public ArbitrarySRPanel(List<string> attributes, Dictionary<string, string> methods, Dictionary<string, string> optional, Dictionary<string, List<string>> optionalinfo, string classname, RichTextBox box, bool m, bool sr, bool field, bool euclid, TextBox info)
        {
            this.attributes = attributes;
            this.methods = methods;
            this.optional = optional;
            this.optionalinfo = optionalinfo;
            this.classname = classname;
            sourcebox = box;
            // The controls must exist before updateView and updateAttributes run, because both
            // fill them. updateView also calls SetItemChecked, which raises
            // checkedListBox1_ItemCheck. That handler can save, because classname is already set
            // at this point.
            InitializeComponent();
            // The flags are assigned after InitializeComponent, so the passed values replace
            // whatever the ItemCheck handler set for the default checked Attribute item during
            // that call.
            modul = m;
            this.sr = sr;
            this.field = field;
            this.euclid = euclid;
            parameterstring = "";
            functionInfo = info;
            // updateView fills the member list, check boxes and combo texts from the passed data;
            // updateAttributes then replaces comboBox1's default items with the config types.
            updateView();
            updateAttributes();
        }


        public void setController(IController2 cont)
        {
            controller = cont;
        }

        #region Panelbauer Methods

        /// <summary>
        /// Raised after each edit; every raise site wraps it in try/catch because it is null while
        /// no handler is attached.
        /// </summary>
        public event ViewHandler2<IView2> saveData2;

        /// <summary>
        /// Adds the types listed in one config file to comboBox1, skipping types already present so
        /// earlier files win the order.
        /// </summary>
        protected virtual void initSelections(string filename)
        {
            // The relative name is resolved against the process working directory; a missing file
            // makes ReadAllLines throw, and the exception leaves this method and updateAttributes.
            string[] lines = File.ReadAllLines(filename);
            foreach (string line in lines)
            {
                if (line.Length > 0)
                {
                    // Each non-empty config line loses its first and last character before use. A
                    // line of exactly one character makes Substring throw, and the exception
                    // leaves this method.
                    if (!comboBox1.Items.Contains(line.Substring(1, line.Length - 2)))
                    {
                        // For a five-character line such as (int), Substring(1, 3) yields int,
                        // which is added here and, by the next step, as int[] too.
                        comboBox1.Items.Add(line.Substring(1, line.Length - 2));
                        // Every type except those whose line contains "FiniteLattice" is also
                        // offered as an array type with "[]" appended.
                        if (!line.Contains("FiniteLattice"))
                            comboBox1.Items.Add(line.Substring(1, line.Length - 2) + "[]");

                    }
                }
            }
        }
        public virtual void updateAttributes()
        {
            // Clearing first drops the default items set in InitializeComponent. The list then
            // holds only types from the config files, in file order. A type seen in an earlier
            // file is not added again.
            comboBox1.Items.Clear();
            // Files are read in this fixed order, which fixes the item order in the list; an
            // exception from one file stops the files after it from being read.
            initSelections("config_modules.txt");
            initSelections("config_ASR.txt");
            initSelections("config_field.txt");
            initSelections("config_DP.txt");
            initSelections("config_euclid.txt");
            initSelections("config_main.txt");
        }

        /// <summary>
        /// Creates, places and wires every control. The Name given to each operation combo
        /// (Addition, Multiplication, Zero, One, ==, Subtraction, Division, &gt;, LinearCombi) is
        /// also its key in methods, and ret's Name "ret" selects the optional-method branch of
        /// writeMethod and setParameterInfo. comboBox1 is a DropDownList, so only listed types can
        /// be chosen, and div offers only "Write code". SetItemChecked(0, true) here raises
        /// ItemCheck during construction, and each DropDownWidth call follows the Items it
        /// measures.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            this.label1 = new Label();
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.listView1 = new ListView();
            this.selected = new ColumnHeader();
            this.checkedListBox1 = new CheckedListBox();
            this.constructorSelect = new ComboBox();
            this.constructor = new Button();
            this.constructorInput = new ComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.plus = new ComboBox();
            this.mul = new ComboBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.Zerolabel = new Label();
            this.zero = new ComboBox();
            this.label7 = new Label();
            this.one = new ComboBox();
            this.panel2 = new Panel();
            this.equal = new ComboBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.minus = new ComboBox();
            this.label11 = new Label();
            this.div = new ComboBox();
            this.label12 = new Label();
            this.linCombi = new ComboBox();
            this.panel3 = new Panel();
            this.label13 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.parameters = new TextBox();
            this.ret = new TextBox();
            this.textBox1 = new TextBox();
            this.addPara = new Button();
            this.listView2 = new ListView();
            this.button2 = new Button();
            this.reset = new Button();
            this.comboBox2 = new ComboBox();
            this.label17 = new Label();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Font = new Font("Courier New", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(27, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(478, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Attributes, Constructors, Operators and Methods";

            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(29, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Select basetype(s):";

            this.comboBox1.BackColor = Color.LightCoral;
            this.comboBox1.ForeColor = SystemColors.Info;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] { "int", "uint", "double", "LatticeZ", "LMonoidMaxTimes" });
            this.comboBox1.Location = new Point(144, 35);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(121, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.MouseWheel += new MouseEventHandler(this.comboBox1_MouseWheel);

            this.name = new ColumnHeader();
            this.code = new ColumnHeader();
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.name });
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.code });
            this.listView1.Location = new Point(32, 62);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(233, 130);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.View = View.Details;
            this.name.Tag = "";
            this.name.Text = "Selected basetype(s):";
            this.name.Width = 120;
            this.code.Tag = "";
            this.code.Text = "Name:";
            this.code.Width = 110;
            this.listView1.KeyDown += new KeyEventHandler(this.listView1_KeyDown);
            this.listView1.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);

            this.checkedListBox1.BackColor = SystemColors.GradientInactiveCaption;
            this.checkedListBox1.ColumnWidth = 70;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] { "Attribute", "Eucl. Ring", "Semiring", "Field" });
            this.checkedListBox1.Location = new Point(270, 35);
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new Size(290, 19);
            this.checkedListBox1.TabIndex = 4;
            this.checkedListBox1.Enabled = true;
            this.checkedListBox1.ItemCheck += new ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.SetItemChecked(0, true);

            this.constructorSelect.FormattingEnabled = true;
            this.constructorSelect.Items.AddRange(new object[] { "Constructor(classname x)", "Constructor(selected attributes)", "Constructor(string str)" });
            this.constructorSelect.Location = new Point(30, 227);
            this.constructorSelect.Name = "constructorSelect";
            this.constructorSelect.Size = new Size(147, 21);
            this.constructorSelect.TabIndex = 5;
            this.constructorSelect.MouseWheel += new MouseEventHandler(this.comboBox1_MouseWheel);

            this.constructorInput.FormattingEnabled = true;
            this.constructorInput.Items.AddRange(new object[] { "Componentwise-Member", "Write code" });
            this.constructorInput.Location = new Point(30, 255);
            this.constructorInput.Name = "constructorInput";
            this.constructorInput.Size = new Size(147, 21);
            this.constructorInput.TabIndex = 7;
            this.constructorInput.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(30, 208);
            this.label3.Name = "label3";
            this.label3.Size = new Size(133, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Constructor (Default Componentwise) :";

            this.label4.AutoSize = true;
            this.label4.Location = new Point(-1, 2);
            this.label4.Name = "label4";
            this.label4.Size = new Size(86, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Necessary parts:";

            this.plus.FormattingEnabled = true;
            this.plus.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.plus.Location = new Point(39, 25);
            this.plus.Name = "Addition";
            this.plus.Size = new Size(107, 21);
            this.plus.TabIndex = 10;
            this.plus.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.mul.FormattingEnabled = true;
            this.mul.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.mul.Location = new Point(39, 54);
            this.mul.Name = "Multiplication";
            this.mul.Size = new Size(107, 21);
            this.mul.DropDownWidth = DropDownWidth(this.mul);
            this.mul.TabIndex = 12;
            this.mul.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(6, 25);
            this.label5.Name = "label5";
            this.label5.Size = new Size(22, 24);
            this.label5.TabIndex = 13;
            this.label5.Text = "+";

            this.label6.AutoSize = true;
            this.label6.Font = new Font("DejaVu Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(8, 57);
            this.label6.Name = "label6";
            this.label6.Size = new Size(20, 22);
            this.label6.TabIndex = 14;
            this.label6.Text = "*";

            this.Zerolabel.AutoSize = true;
            this.Zerolabel.Location = new Point(4, 114);
            this.Zerolabel.Name = "Zerolabel";
            this.Zerolabel.Size = new Size(29, 13);
            this.Zerolabel.TabIndex = 17;
            this.Zerolabel.Text = "Zero";

            this.zero.FormattingEnabled = true;
            this.zero.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.zero.Location = new Point(39, 111);
            this.zero.Name = "Zero";
            this.zero.Size = new Size(107, 21);
            this.zero.DropDownWidth = DropDownWidth(this.zero);
            this.zero.TabIndex = 18;
            this.zero.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label7.AutoSize = true;
            this.label7.Location = new Point(6, 142);
            this.label7.Name = "label7";
            this.label7.Size = new Size(27, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "One";

            this.one.FormattingEnabled = true;
            this.one.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.one.Location = new Point(39, 139);
            this.one.Name = "One";
            this.one.Size = new Size(107, 21);
            this.one.DropDownWidth = DropDownWidth(this.one);
            this.one.TabIndex = 21;
            this.one.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.panel2.BackColor = Color.LightCoral;
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.equal);
            this.panel2.Controls.Add(this.plus);
            this.panel2.Controls.Add(this.one);
            this.panel2.Controls.Add(this.zero);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.mul);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.Zerolabel);
            this.panel2.Location = new Point(29, 287);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(236, 174);
            this.panel2.TabIndex = 23;

            this.equal.FormattingEnabled = true;
            this.equal.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.equal.Location = new Point(39, 83);
            this.equal.Name = "==";
            this.equal.Size = new Size(107, 21);
            this.equal.DropDownWidth = DropDownWidth(this.equal);
            this.equal.TabIndex = 23;
            this.equal.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(3, 81);
            this.label8.Name = "label8";
            this.label8.Size = new Size(34, 24);
            this.label8.TabIndex = 25;
            this.label8.Text = "==";

            this.label9.AutoSize = true;
            this.label9.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(295, 80);
            this.label9.Name = "label9";
            this.label9.Size = new Size(17, 24);
            this.label9.TabIndex = 24;
            this.label9.Text = "-";

            this.label10.AutoSize = true;
            this.label10.Location = new Point(292, 64);
            this.label10.Name = "label10";
            this.label10.Size = new Size(75, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Optional parts:";

            this.minus.FormattingEnabled = true;
            this.minus.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.minus.Location = new Point(315, 85);
            this.minus.Name = "Subtraction";
            this.minus.Size = new Size(104, 21);
            this.minus.DropDownWidth = DropDownWidth(this.minus);
            this.minus.TabIndex = 26;
            this.minus.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new Point(295, 114);
            this.label11.Name = "label11";
            this.label11.Size = new Size(16, 24);
            this.label11.TabIndex = 28;
            this.label11.Text = "/";

            this.div.FormattingEnabled = true;
            this.div.Items.AddRange(new object[] { "Write code" });
            this.div.Location = new Point(315, 117);
            this.div.Name = "Division";
            this.div.Size = new Size(104, 21);
            this.div.DropDownWidth = DropDownWidth(this.div);
            this.div.TabIndex = 29;
            this.div.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            ToolTip divToolTip = new ToolTip();
            divToolTip.SetToolTip(this.div, "Componentwise-Membernot supported!");

            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] { "Write code", "Componentwise-Member" });
            this.comboBox2.Location = new Point(315, 149);
            this.comboBox2.Name = ">";
            this.comboBox2.Size = new Size(104, 21);
            this.comboBox2.DropDownWidth = DropDownWidth(this.comboBox2);
            this.comboBox2.TabIndex = 36;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.label17.AutoSize = true;
            this.label17.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new Point(295, 146);
            this.label17.Name = "label17";
            this.label17.Size = new Size(22, 24);
            this.label17.TabIndex = 35;
            this.label17.Text = ">";

            this.label12.AutoSize = true;
            this.label12.Location = new Point(296, 175);
            this.label12.Name = "label12";
            this.label12.Size = new Size(135, 13);
            this.label12.TabIndex = 31;
            this.label12.Text = "LinearCombination(set,vec)";

            this.linCombi.FormattingEnabled = true;
            this.linCombi.Items.AddRange(new object[] { "Write code", "Largest-Solution", "Gauss-Elimination" });
            this.linCombi.Location = new Point(299, 195);
            this.linCombi.Name = "LinearCombi";
            this.linCombi.Size = new Size(116, 21);
            this.linCombi.DropDownWidth = DropDownWidth(this.linCombi);
            this.linCombi.TabIndex = 32;
            this.linCombi.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            this.panel3.BackColor = SystemColors.ButtonFace;
            this.panel3.BorderStyle = BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.button2);
            this.panel3.Controls.Add(this.listView2);
            this.panel3.Controls.Add(this.addPara);
            this.panel3.Controls.Add(this.reset);
            this.panel3.Controls.Add(this.textBox1);
            this.panel3.Controls.Add(this.ret);
            this.panel3.Controls.Add(this.parameters);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Location = new Point(283, 227);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(243, 234);
            this.panel3.TabIndex = 34;

            this.label13.AutoSize = true;
            this.label13.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new Point(9, 9);
            this.label13.Name = "label13";
            this.label13.Size = new Size(109, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Optional methods:";

            this.label14.AutoSize = true;
            this.label14.Location = new Point(15, 35);
            this.label14.Name = "label14";
            this.label14.Size = new Size(66, 13);
            this.label14.TabIndex = 1;
            this.label14.Text = "Methdname:";

            this.label15.AutoSize = true;
            this.label15.Location = new Point(15, 63);
            this.label15.Name = "label15";
            this.label15.Size = new Size(63, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Parameters:";

            this.label16.AutoSize = true;
            this.label16.Location = new Point(15, 92);
            this.label16.Name = "label16";
            this.label16.Size = new Size(62, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "Returntype:";

            this.parameters.Location = new Point(85, 63);
            this.parameters.Name = "parameters";
            this.parameters.Size = new Size(65, 21);
            this.parameters.TabIndex = 4;

            this.ret.Location = new Point(85, 91);
            this.ret.Name = "ret";
            this.ret.Size = new Size(139, 21);
            this.ret.TabIndex = 5;

            this.textBox1.Location = new Point(88, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(133, 20);
            this.textBox1.TabIndex = 6;

            this.addPara.Location = new Point(158, 62);
            this.addPara.Name = "addPara";
            this.addPara.Size = new Size(34, 23);
            this.addPara.TabIndex = 7;
            this.addPara.Text = "add";
            this.addPara.UseVisualStyleBackColor = true;
            this.addPara.Click += new EventHandler(this.addPara_Click);
            ToolTip addParaToolTip = new ToolTip();
            addParaToolTip.SetToolTip(this.addPara, "Adds a parameter for your method, naming starts with a0 to an.");

            this.reset.Location = new Point(198, 62);
            this.reset.Name = "res";
            this.reset.Size = new Size(30, 23);
            this.reset.TabIndex = 50;
            this.reset.Text = "re";
            this.reset.UseVisualStyleBackColor = true;
            this.reset.Click += new EventHandler(this.reset_Click);
            ToolTip resetToolTip = new ToolTip();
            resetToolTip.SetToolTip(this.reset, "Resets all your parameter settings!");

            this.methodname = new ColumnHeader();
            this.paras = new ColumnHeader();
            this.rettype = new ColumnHeader();
            this.listView2.Location = new Point(18, 118);
            this.listView2.Name = "listView2";
            this.listView2.Size = new Size(206, 123);
            this.listView2.TabIndex = 8;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.View = View.Details;
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.methodname });
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.paras });
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.rettype });
            this.listView2.KeyDown += new KeyEventHandler(this.listView2_KeyDown);
            this.listView2.SelectedIndexChanged += new EventHandler(this.optionalView_SelectedIndexChanged);
            this.methodname.Tag = "";
            this.methodname.Text = "Methodname:";
            this.methodname.Width = 120;
            this.paras.Tag = "";
            this.paras.Text = "Parameters:";
            this.paras.Width = 110;
            this.rettype.Tag = "";
            this.rettype.Text = "Returntype:";
            this.rettype.Width = 110;

            this.button2.Location = new Point(165, 6);
            this.button2.Name = "activ";
            this.button2.Size = new Size(58, 24);
            this.button2.TabIndex = 10;
            this.button2.Text = "activate";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.activate);
            ToolTip activateToolTip = new ToolTip();
            activateToolTip.SetToolTip(this.button2, "Activate the optional input panel.");

            this.Name = "Form1";
            this.Text = "Form1";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

            this.panelMain.Controls.Add(this.panel3);
            this.panelMain.Controls.Add(this.panel2);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.label2);
            this.panelMain.Controls.Add(this.label3);
            this.panelMain.Controls.Add(this.label9);
            this.panelMain.Controls.Add(this.label10);
            this.panelMain.Controls.Add(this.label11);
            this.panelMain.Controls.Add(this.label12);
            this.panelMain.Controls.Add(this.comboBox1);
            this.panelMain.Controls.Add(this.listView1);
            this.panelMain.Controls.Add(this.checkedListBox1);
            this.panelMain.Controls.Add(this.constructorSelect);
            this.panelMain.Controls.Add(this.constructorInput);
            this.panelMain.Controls.Add(this.minus);
            this.panelMain.Controls.Add(this.div);
            this.panelMain.Controls.Add(this.linCombi);
            this.panelMain.Controls.Add(this.comboBox2);
            this.panelMain.Controls.Add(this.label17);
            this.panelMain.BackColor = SystemColors.GradientInactiveCaption;
            this.panelMain.Location = new Point(4, 6);
            this.panelMain.Name = "Free";
            this.panelMain.TabIndex = 0;
            this.panelMain.Size = new Size(530, 471);
            this.panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Controls.Add(this.panelMain);
        }
        #endregion

        #region KeyMethods
        /// <summary>
        /// Selecting a row of listView2 loads that optional method's name, parameters, return type
        /// and code back into the editors for further changes.
        /// </summary>
        private void optionalView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView view = (ListView)sender;
            if (view.SelectedItems.Count > 0)
            {
                // Locks the combo boxes and makes ret the active control, so getActiveOne and
                // setParameterInfo refer to the optional-method signature.
                disableOtherPanels(ret);
                sourcebox.Enabled = true;
                string methodName = view.SelectedItems[0].SubItems[0].Text;
                textBox1.Text = methodName;
                // Each optionalinfo entry is a two-element list in the order writeMethod builds
                // it: [0] is the parameter string, [1] is the return type or "". A method name
                // missing from optionalinfo throws KeyNotFoundException here.
                parameterstring = optionalinfo[methodName][0];
                ret.Text = optionalinfo[methodName][1];
                // Runs after parameterstring and ret.Text are reloaded, so the info box shows the
                // stored signature; for "int," with an empty return type and name f it reads "void
                // f (int a0)".
                setParameterInfo(ret);
                // When the method has no stored code, the source box keeps whatever text it held
                // before.
                if (optional.Keys.Contains(methodName))
                {
                    sourcebox.Clear();
                    sourcebox.AppendText(optional[methodName]);
                }
            }
        }

        /// <summary>
        /// The Delete key removes the selected optional methods from the list and from both
        /// dictionaries, then saves.
        /// </summary>
        protected virtual void listView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The selected items are copied out first because removing an item from the
                // ListView changes SelectedItems during the loop.
                List<ListViewItem> items = new List<ListViewItem>();
                for (int i = 0; i < listView2.SelectedItems.Count; i++)
                {
                    items.Add(listView2.SelectedItems[i]);
                }

                foreach (var item in items)
                {
                    listView2.Items.Remove(item);
                    // optional and optionalinfo are removed together so their keys stay in step.
                    // updateOptionalView relies on this.
                    optional.Remove(item.Text);
                    optionalinfo.Remove(item.Text);
                }
                try
                {
                    // When no handler is attached to saveData2, the call throws
                    // NullReferenceException. The empty catch swallows it, and any error from a
                    // handler, so the local edit stands without a save.
                    saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                }
                catch
                {

                }
            }
            // Runs on every key press in listView2, not only on Delete, and rebuilds listView1
            // from attributes.
            genMemberNames();
        }

        private void reset_Click(object sender, EventArgs e)
        {
            // Only the accumulated parameter types are cleared. The method name, return type and
            // list entries stay as they are.
            parameterstring = "";
        }

        private void addPara_Click(object sender, EventArgs e)
        {
            // An empty parameters box adds nothing. The box is not cleared afterwards, so pressing
            // add twice appends the same type twice, and the info box is not refreshed until the
            // next setParameterInfo call.
            if (parameters.Text != "")
            {
                // The parameter string is a list of type names, each followed by a comma, for
                // example "int,double,". Typing "NewClass" adds the class name in place of the
                // literal text.
                if (parameters.Text == "NewClass")
                    parameterstring = parameterstring + classname + ",";
                else
                    parameterstring = parameterstring + parameters.Text + ",";
            }
        }

        /// <summary>
        /// button2 is not a ComboBox, so disableOtherPanels disables every combo box in panelMain
        /// and panel2 and switches the editors to the optional-method signature.
        /// </summary>
        private void activate(object sender, EventArgs e)
        {
            disableOtherPanels((Control)sender);
        }
        #endregion

        #region Listen
        /// <summary>
        /// Returns the stored code for an optional method name, or an empty string when the name
        /// has no entry.
        /// </summary>
        private string getoptionalCode(string name)
        {
            if (optional.Keys.Contains(name))
            {
                return optional[name];
            }
            return "";
        }

        #endregion

        #region Basem Methodenclick/InputMethoden
        /// <summary>
        /// Unlike disableOtherComponents, this leaves panel3 and textBox1 enabled and does not
        /// rename constructorInput, so the method name can still be typed.
        /// </summary>
        public virtual void disableOtherPanels(Control sender)
        {
            foreach (Control item in panelMain.Controls)
            {
                if (item is ComboBox && item != sender)
                {
                    item.Enabled = false;
                }
            }
            foreach (Control item in panel2.Controls)
            {
                if (item is ComboBox && item != sender)
                {
                    item.Enabled = false;
                }
            }
            // The source box is enabled here even when nothing was loaded into it.
            sourcebox.Enabled = true;
            // active is always set to the return-type box, whatever the sender is, so
            // setParameterInfo takes the "ret" case and shows the optional-method signature.
            active = ret;
            setParameterInfo(active);
        }
 
        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue is the state about to be
        /// applied. Indexes follow the item order: 0 Attribute, 1 Eucl. Ring, 2 Semiring, 3 Field.
        /// While classname is empty, the flags are left unchanged, including the initial
        /// SetItemChecked(0, true) made during InitializeComponent.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!String.IsNullOrEmpty(classname))
            {
                if (e.NewValue == CheckState.Checked)
                {
                    if (e.Index == 0)
                        modul = true;
                    // Checking Eucl. Ring or Field also sets sr. Unchecking either one clears only
                    // its own flag and leaves sr set.
                    if (e.Index == 1)
                    {
                        sr = true;
                        euclid = true;
                    }
                    if (e.Index == 2)
                        sr = true;
                    if (e.Index == 3)
                    {
                        sr = true;
                        field = true;
                    }

                }
                else
                {
                    if (e.Index == 0)
                        modul = false;
                    if (e.Index == 1)
                        euclid = false;
                    if (e.Index == 2)
                        sr = false;
                    if (e.Index == 3)
                        field = false;
                }
                // The save carries all four flags as they stand after this single change.
                try
                {
                    saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                }
                catch
                {

                }
            }
        }

        protected virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(classname))
            {
                // constructorInput stands for the constructor key chosen in constructorSelect,
                // both for written code and for a chosen entry.
                String boxname = ((ComboBox)sender).Name ;
                // If constructorSelect holds none of the three texts, for example when nothing is
                // chosen yet, boxname keeps the Name "constructorInput".
                if ((ComboBox)sender == constructorInput)
                {
                    if(constructorSelect.Text== "Constructor(classname x)")
                        boxname = "Constructor(Module)";
                    if (constructorSelect.Text == "Constructor(selected attributes)")
                        boxname = "Constructor(attributes)";
                    if(constructorSelect.Text == "Constructor(string str)")
                        boxname = "Constructor(string)";
                }
                // "Write code" stores nothing now; it only opens the part for editing and loads
                // any code already saved under that key.
                if (((ComboBox)sender).Text == "Write code")
                {
                    // disableOtherComponents renames constructorInput to the constructor key
                    // chosen in constructorSelect. By the time methods is read below, sender.Name
                    // therefore equals boxname for constructors as well. activateAll restores the
                    // name.
                    disableOtherComponents((ComboBox)sender);
                    sourcebox.Enabled = true;
                    if (methods.Keys.Contains(boxname))
                    {
                        sourcebox.Clear();
                        sourcebox.AppendText(methods[((ComboBox)sender).Name]);
                    }
                }
                else
                {
                    // "Largest-Solution" is accepted only once a "Division" entry exists.
                    // Otherwise the text is cleared and nothing is stored.
                    if (((ComboBox)sender).Text == "Largest-Solution")
                    {
                        // Division must be in methods already, whether as written code or as
                        // another entry.
                        if (!methods.Keys.Contains("Division"))
                        {
                            ((ComboBox)sender).SelectedText = "";
                            ((ComboBox)sender).SelectedText = "";
                            MessageBox.Show("You must first define the Division!","Info",MessageBoxButtons.OK);
                        }
                        else
                            writeMethod(((ComboBox)sender).Text, ((ComboBox)sender).Name, ((ComboBox)sender));
                    }
                    else
                        writeMethod(((ComboBox)sender).Text, boxname, ((ComboBox)sender));
                }
            }
            else
            {
                ((ComboBox)sender).SelectedText = "";
                ((ComboBox)sender).SelectedText = "";
                MessageBox.Show("First define a classname!","Info",MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Update the Semiringmethod/Constructor in the view and the model
        /// </summary>
        public virtual void writeMethod(String text,String box,Control sender)
        {
            // Two modes. A sender named "ret" stores an optional method from the source box under
            // the name in textBox1. Any other sender stores the chosen text under the combo box
            // Name, such as "Addition", "==", ">" or "LinearCombi". These are the same keys that
            // checkallRequirements looks for.
            if (sender.Name == "ret")
            {
                // Optional methods are stored only once a class name exists and at least one base
                // type is selected.
                if (classname != "" && attributes.Count > 0)
                {
                    if (textBox1.Text != "" && sourcebox.Text != "")
                    {
                        // parameterstring is copied into the list as it is at this moment, so a
                        // later reset_Click or addPara_Click does not change entries already
                        // stored.
                        List<String> parameterList = new List<String>();
                        parameterList.Add(parameterstring);
                        if (!String.IsNullOrWhiteSpace(ret.Text))
                            parameterList.Add(ret.Text);
                        else
                            parameterList.Add("");
                        // The code and the signature info are added under the same key so both
                        // dictionaries always hold the same method names.
                        if (!optional.Keys.Contains(textBox1.Text))
                        {
                            optional.Add(textBox1.Text, sourcebox.Text);
                            optionalinfo.Add(textBox1.Text, parameterList);
                        }
                        else
                        {
                            // Answering No leaves both entries unchanged, but the view is still
                            // refreshed and the data saved below.
                            var b = Microsoft.VisualBasic.Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", Microsoft.VisualBasic.MsgBoxStyle.YesNo, "Override");
                            if (b == Microsoft.VisualBasic.MsgBoxResult.Yes)
                            {
                                optional[textBox1.Text] = sourcebox.Text;
                                optionalinfo[textBox1.Text] = parameterList;
                            }
                        }
                        // listView2 is rebuilt from optional, so a new or overridden method shows
                        // up with its current parameter text and return type.
                        updateOptionalView();
                        try
                        {
                            saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                        }
                        catch
                        {

                        }
                    }
                    else
                        MessageBox.Show("No methodname or source code defined.","Info",MessageBoxButtons.OK);
                }
                else
                {
                    MessageBox.Show("No classname or no basetypes selected! \nPlease define some classname or basetypes!", "Info", MessageBoxButtons.OK);
                }
            }
            else
            {
                // An empty selection, or an empty attribute list, stores nothing and shows a hint
                // instead.
                if (text !="" && attributes.Count > 0 )
                {
                    // The stored value is the combo text itself, such as "Componentwise-Member" or
                    // "Gauss-Elimination". An existing key is changed only after a Yes answer, and
                    // the save below runs in both cases.
                    if (methods.Keys.Contains(box))
                    {
                        var b = Microsoft.VisualBasic.Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", Microsoft.VisualBasic.MsgBoxStyle.YesNo, "Override");
                        if (b == Microsoft.VisualBasic.MsgBoxResult.Yes)
                            methods[box]= text;
                    }
                    else
                        methods.Add(box, text);
                    try
                    {
                        saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // An empty attribute list takes precedence; otherwise the hint means the
                    // selection text was empty.
                    if(attributes.Count == 0)
                        MessageBox.Show("First define the basetypes of the semiring-class!","Info",MessageBoxButtons.OK);
                    else
                        MessageBox.Show("Press Help for information how to use the sourceBox!","Info",MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Puts the panel into single-part editing: every other combo box in the three containers
        /// is disabled, sender becomes active, and a constructorInput sender is renamed to the
        /// chosen constructor key.
        /// </summary>
        public virtual void disableOtherComponents(ComboBox sender)
        {
            foreach (Control item in panelMain.Controls)
            {
                if (item is ComboBox && item != sender)
                {
                    item.Enabled = false;
                }
            }
            foreach (Control item in panel2.Controls)
            {
                if (item is ComboBox && item != sender)
                {
                    item.Enabled = false;
                }
            }
            foreach (Control item in panel3.Controls)
            {
                if (item is ComboBox && item != sender)
                {
                    item.Enabled = false;
                }
            }
            // The method-name box is locked as well, so the name cannot change while code for the
            // active part is being written.
            textBox1.Enabled = false;
            // active and sender are the same object, so the renames below change
            // constructorInput's own Name until activateAll restores it.
            active = sender;
            if (sender.Name == "constructorInput")
            {
                if (constructorSelect.Text == "Constructor(classname x)")
                    active.Name = "Constructor(Module)";
                if (constructorSelect.Text == "Constructor(selected attributes)")
                    active.Name = "Constructor(attributes)";
                if (constructorSelect.Text == "Constructor(string str)")
                    active.Name = "Constructor(string)";
            }
            // Called after the rename, so a constructor edit takes its own case in
            // setParameterInfo instead of the binary-operator default.
            setParameterInfo(active);
        }
        /// <summary>
        /// Writes the signature of the part being edited into the info box, for example
        /// "Binaryoperator: Addition  (C a,C b)" for a class C.
        /// </summary>
        protected void setParameterInfo(Control active)
        {
            // The case is chosen by the control's Name, which for constructors is the key set by
            // disableOtherComponents and for operation combos is the methods key.
            switch (active.Name)
            {
                case "Constructor(Module)":
                    // For class C the info reads "Constructor (C x)".
                    functionInfo.Text = "Constructor (" + classname + " x)";
                    break;
                case "Constructor(attributes)":
                    string parameters = "";
                    for (int i = 0; i < attributes.Count(); i++)
                    {
                        // With two attributes the parameter text becomes " a0 a1", so the info
                        // reads "Constructor (C[ a0 a1)".
                        parameters = parameters + " a"+i;
                    }
                    functionInfo.Text = "Constructor (" +classname+"["+parameters+")";
                    break;
                    case "Constructor(string)":
                    functionInfo.Text = "Constructor (string str)";
                    break;
                // For class C the info reads "LinearCombination<C> (List<C[]> set, C[] vec)".
                case "LinearCombi":
                    functionInfo.Text = "LinearCombination<" + classname + "> (List<" + classname + "[]> set, " + classname + "[] vec)";
                    break;
                case "ret":
                    // An empty or whitespace return type is shown as void.
                    string retstring = "void";
                    if (!String.IsNullOrWhiteSpace(ret.Text))
                    {
                        retstring = ret.Text;
                    }
                    // The trailing comma leaves one empty element at the end, which the loop
                    // skips. For "int,double," the split yields three parts and the result is "int
                    // a0,double a1". An empty string yields one part and no parameters.
                    string[] blankslipString = parameterstring.Split(',');
                    string paras = "";
                    for (int i = 0; i < blankslipString.Length - 1; i++)
                    {
                        paras = paras + blankslipString[i] + " a"+i;
                        if (i < blankslipString.Length - 2)
                            paras = paras + ",";
                    }

                    // With name f, return type int and parameterstring "int,double," the info
                    // reads "int f (int a0,double a1)".
                    functionInfo.Text = retstring +" "+ textBox1.Text + " (" + paras + ")";
                    break;
                // Every operation combo lands here by Name; for == and class C the info reads
                // "Binaryoperator: ==  (C a,C b)". A constructorInput that was not renamed shows
                // its own Name here too.
                default:
                    functionInfo.Text = "Binaryoperator: " + active.Name + "  (" + classname + " a," + classname + " b)";
                    break;
            }
        }

        /// <summary>
        /// Make all comboboxes enabled
        /// </summary>
        public virtual void activateAll()
        {
            // Re-enables every combo box in all three containers, undoing both disableOtherPanels
            // and disableOtherComponents.
            foreach (Control item in panelMain.Controls)
            {
                if (item is ComboBox)
                {
                    item.Enabled = true;
                }
            }
            foreach (Control item in panel2.Controls)
            {
                if (item is ComboBox)
                {
                    item.Enabled = true;
                }
            }
            foreach (Control item in panel3.Controls)
            {
                if (item is ComboBox)
                {
                    item.Enabled = true;
                }
            }
            textBox1.Enabled = true;
            // Clearing active and disabling the source box ends the current edit. The
            // constructorInput name is restored so the next constructor choice can rename it
            // again.
            active = null;
            constructorInput.Name = "constructorInput";
            sourcebox.Enabled = false;

        }

        /// <summary>
        /// Returns the current active Control
        /// </summary>
        public Control getActiveOne()
        {
            // Returns null while no part is being edited.
            return active;
        }
        #endregion

        #region ModifiyView
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // With no class name, any key pressed in listView1 shows the message, not only Delete.
            if (!String.IsNullOrEmpty(classname))
            {
                if (e.KeyCode == Keys.Delete)
                {
                    List<ListViewItem> items = new List<ListViewItem>();
                    for (int i = 0; i < listView1.SelectedItems.Count; i++)
                    {
                        items.Add(listView1.SelectedItems[i]);
                    }

                    foreach (var item in items)
                    {
                        listView1.Items.Remove(item);
                        // List.Remove drops the first attribute with the same text. The member
                        // names mem0, mem1 and so on are then renumbered by position in
                        // genMemberNames.
                        attributes.Remove(item.Text);
                    }
                    try
                    {
                        saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                    }
                    catch
                    {

                    }
                    // Rebuilds listView1 from the shortened list, so the remaining components are
                    // renumbered mem0, mem1 and so on.
                    genMemberNames();
                }
            }
            else
                MessageBox.Show("No classname! Please define some classname!", "Info", MessageBoxButtons.OK);
        }
     

        /// <summary>
        /// Swallowing the wheel stops a scroll over a closed combo box from changing its selection,
        /// which would add a base type or overwrite a method choice.
        /// </summary>
        protected void comboBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;  //Handled the mouse wheel event otherwise, change form position after listen view changes
         }


        /// <summary>
        /// Cancelling and restoring the old width keeps every column of listView1 at a fixed size.
        /// </summary>
        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
                e.Cancel = true;
                e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
        } //No more changeable List columns 


        /// <summary>
        /// Choosing a base type adds one component to attributes and saves.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (classname != "")
            {
                // Each selection appends the type, so the same type can appear several times as
                // separate components.
                attributes.Add(comboBox1.Text);
                // A failure here is reported to the user, and genMemberNames is skipped, so
                // listView1 does not show the new type until the next rebuild even though
                // attributes already holds it.
                try
                {
                    saveData2(this, new ViewEventUpdateDataFree("Free", classname, attributes, methods, optional, optionalinfo, modul, sr, field, euclid));
                    genMemberNames();
                }
                catch
                {
                    MessageBox.Show("Some error occurs while saving your input!", "Error", MessageBoxButtons.OK);
                }
            }
            else
                MessageBox.Show("No classname!", "Info", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Basetype/Component names selection
        /// </summary>
        protected void genMemberNames()
        {
            // The list is rebuilt from attributes. Component i is always shown with the name "mem"
            // + i, so names follow list order.
            listView1.Items.Clear();
            // For attributes ["int", "double"] the rows are int/mem0 and double/mem1.
            for (int i = 0; i < attributes.Count; i++)
            {
                ListViewItem item = new ListViewItem(attributes[i]);
                item.SubItems.Add("mem" + i);
                listView1.Items.Add(item);
            }

        }

        /// <summary>
        /// Each row shows the method name, its parameter string and its return type, as stored in
        /// optionalinfo.
        /// </summary>
        private void updateOptionalView()
        {
            listView2.Items.Clear();
            foreach (var item in optional)
            {
                ListViewItem item1 = new ListViewItem(item.Key);
                // Every key in optional needs a matching entry in optionalinfo. A missing one
                // throws KeyNotFoundException here.
                item1.SubItems.Add(optionalinfo[item.Key][0]);
                item1.SubItems.Add(optionalinfo[item.Key][1]);
                listView2.Items.Add(item1);
            }
        }

        /// <summary>
        /// Check if all necessary methods are defined.
        /// </summary>
        public virtual bool checkallRequirements()
        {
            // Addition, Multiplication, Zero, One and == are required for every structure. When
            // any of them is missing, the method returns false without a message.
            if (!methods.Keys.Contains("Addition"))
                return false;
            if (!methods.Keys.Contains("Multiplication"))
                return false;
            if (!methods.Keys.Contains("Zero"))
                return false;
            if (!methods.Keys.Contains("One"))
                return false;
            if (!methods.Keys.Contains("=="))
                return false;
            // From here on, each failed check shows a message naming the missing part before
            // returning false.
            if (!methods.Keys.Contains("LinearCombi"))
            {
                MessageBox.Show("You must define the LinearCombination method!");
                return false;
            }
            // The > operation is required only for a field or a Euclidean ring. Subtraction and
            // division are required only for a field.
            if (!methods.Keys.Contains(">") && (field || euclid))
            {
                MessageBox.Show("You must define the > operation!");
                return false;
            }
            if (!methods.Keys.Contains("Subtraction") && field)
            {
                MessageBox.Show("You must define the - operation!");
                return false;
            }
            if (!methods.Keys.Contains("Division") && field)
            {
                MessageBox.Show("You must define the / operation!");
                return false;
            }
            else
            {
                // Reached when Division is defined or the structure is not a field. Without
                // Division, a LinearCombi set to "Largest-Solution" or "Gauss-Elimination" still
                // fails; for example a semiring with "Gauss-Elimination" and no Division returns
                // false here.
                if (methods.Keys.Contains("LinearCombi") && !methods.Keys.Contains("Division"))
                {
                    if (methods["LinearCombi"] == "Largest-Solution" || methods["LinearCombi"] == "Gauss-Elimination")
                    {
                        MessageBox.Show("You must define the / operation, because of Largest-Solution or Gauss-Elimination!");
                        return false;
                    }
                }
            }
            // Passing the checks has a side effect: any constructor not yet defined is filled in
            // as "Componentwise-Member" in methods.
            if (!methods.Keys.Contains("Constructor(Module)"))
            {
                methods.Add("Constructor(Module)", "Componentwise-Member");
            }
            if (!methods.Keys.Contains("Constructor(attributes)"))
            {
                methods.Add("Constructor(attributes)", "Componentwise-Member");
            }
            if (!methods.Keys.Contains("Constructor(string)"))
            {
                methods.Add("Constructor(string)", "Componentwise-Member");
            }

            // True only when every required key for the current flags exists and the three default
            // constructors are present.
            return true;

        }

        private void updateView()
        {
            // Rebuilds the base-type list first, so listView1 matches attributes before the check
            // boxes are set.
            genMemberNames();
            

            if (modul) //Its a module
            {
                checkedListBox1.SetItemChecked(0, true);
            }
            else
                checkedListBox1.SetItemChecked(0, false);

            // A field or a Euclidean ring implies the semiring flag. Each SetItemChecked call also
            // runs checkedListBox1_ItemCheck, which can change the flags and save.
            if (field)
            {
                checkedListBox1.SetItemChecked(3, true);
                sr = true;
            }
            else
                checkedListBox1.SetItemChecked(3, false);

            // Field is handled before Semiring, so a field always shows Semiring checked; Euclid
            // is handled after, so its sr = true comes after the Semiring box has already been
            // set.
            if (sr)
            {
                checkedListBox1.SetItemChecked(2, true);
            }
            else
                checkedListBox1.SetItemChecked(2, false);
            
            if (euclid)
            {
                checkedListBox1.SetItemChecked(1, true);
                sr = true;
            }
            else
                checkedListBox1.SetItemChecked(1, false);


            // Stored values are mapped back to combo text. Any value that does not contain
            // "Componentwise-Member" is shown as "Write code". Division and > only offer written
            // code here.
            foreach (var item in methods)
            {
                // Keys not listed here, such as the constructor keys and optional methods, are not
                // shown back in any combo box.
                switch (item.Key)
                {
                    case "LinearCombi":
                        // Any value containing "Gauss" counts as Gauss-Elimination, and this test
                        // runs before the Largest-Solution test.
                        if (item.Value.Contains("Gauss"))
                            linCombi.SelectedText = "Gauss-Elimination";
                        else if (item.Value.Contains("Largest-Solution"))
                            linCombi.SelectedText = "Largest-Solution";
                        else
                            linCombi.SelectedText = "Write code";
                        break;
                    case "Zero":
                        if (item.Value.Contains("Componentwise-Member"))
                            zero.SelectedText = item.Value;
                        else
                            zero.SelectedText = "Write code";
                        break;
                    case "One":
                        if (item.Value.Contains("Componentwise-Member"))
                            one.SelectedText = item.Value;
                        else
                            one.SelectedText = "Write code";
                        break;
                    case "Addition":    //Addition
                        if (item.Value.Contains("Componentwise-Member"))
                            plus.SelectedText = item.Value;
                        else
                            plus.SelectedText = "Write code";
                        break;
                    case "Multiplication":
                        if (item.Value.Contains("Componentwise-Member"))  //Multiplication
                            mul.SelectedText = item.Value;
                        else
                            mul.SelectedText = "Write code";
                        break;
                    case "Subtraction":
                        if (item.Value.Contains("Componentwise-Member"))  //Subtraction
                            minus.SelectedText = item.Value;
                        else
                            minus.SelectedText = "Write code";
                        break;
                    case "Division":
                        div.SelectedText = "Write code";
                        break;
                    case ">":
                        comboBox2.SelectedText = "Write code";
                        break;
                    case "==":
                        if (item.Value.Contains("Componentwise-Member"))  //Equal
                            equal.SelectedText = item.Value;
                        else
                            equal.SelectedText = "Write code";
                        break;
                }
            }
            // Fills listView2 from optional and optionalinfo as the last step of the refresh.
            updateOptionalView();
        }

        /// <summary>
        /// Adjust the dropdown width of comboboxes for longer names.
        /// </summary>
        private int DropDownWidth(ComboBox myCombo)
        {
            int maxWidth = 0;
            int result = 0;
            // A throwaway Label measures each item's text through PreferredWidth. The widest item
            // sets the dropdown width, and an empty item list gives 0.
            Label lbl = new Label();
            foreach (object obj in myCombo.Items)
            {
                lbl.Text = obj.ToString();
                result = lbl.PreferredWidth;
                if (result > maxWidth)
                {
                    maxWidth = result;
                }
            }
            lbl.Dispose();
            return maxWidth;
        }
        #endregion
        /// <summary>
        /// These four getters return the flags as last set by the check list, the constructor or
        /// updateView; getEuclid is internal while the other three are public.
        /// </summary>
        public bool getSR()
        {
            return this.sr;
        }
        public bool getModul()
        {
            return this.modul;
        }
        public bool getField()
        {
            return this.field;
        }
        internal bool getEuclid()
        {
            return this.euclid;
        }
    }
}
