/*
 * Lets the user define a generated class: base-type attributes, algebraic flags (module, semiring,
 * Euclidean ring, field), and an implementation choice for each operator, constructor and optional
 * method. The attribute list and the three dictionaries come from the constructor caller and are
 * edited in place. After almost every edit the whole state is raised through saveData2 as a
 * ViewEventUpdateDataFree. Choosing "Write code" disables the other combo boxes, records the
 * edited combo as active and enables the shared source box; activateAll ends that mode.
 * checkallRequirements checks the required method keys before generation and adds default
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using System.Reflection;


namespace Generator_2._0
{
    class ArbitrarySRPanel : Panel, IView2 {

        /// <summary>
        /// Container for every control; disableOtherPanels, disableOtherComponents and activateAll
        /// walk its Controls together with panel2 and panel3.
        /// </summary>
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// Parameter types for the optional method being built, each followed by a comma, for
        /// example "int,double,". addPara_Click appends to it, reset_Click clears it, and
        /// setParameterInfo splits it.
        /// </summary>
        private string parameterstring;
        protected string classname;
        protected System.Windows.Forms.RichTextBox sourcebox;
        /// <summary>
        /// Combo box currently being edited. activateAll sets it to null, and disableOtherPanels
        /// always sets it to ret.
        /// </summary>
        protected System.Windows.Forms.ComboBox active;
        protected System.Windows.Forms.TextBox functionInfo;
        private IController2 controller;
        /// <summary>
        /// Backing delegate of saveData2; it is null while nothing is subscribed.
        /// </summary>
        private ViewHandler2<IView2> h;
        /// <summary>
        /// Flags mirrored by checkedListBox1: modul is item 0, euclid item 1, sr item 2, field item
        /// 3. Every update event carries them.
        /// </summary>
        private bool modul;
        private bool sr;
        private bool field;
        private bool euclid;
        protected System.Windows.Forms.ComboBox constructorInput;
        protected System.Windows.Forms.Button constructor;
        protected System.Windows.Forms.ComboBox constructorSelect;
        protected System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.ColumnHeader selected;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox mul;
        private System.Windows.Forms.ComboBox plus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox one;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox zero;
        private System.Windows.Forms.Label Zerolabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox equal;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox div;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox minus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox linCombi;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.Button addPara;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ComboBox ret;
        private System.Windows.Forms.ComboBox parameters;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button reset;
        /// <summary>
        /// Selected base types in selection order, possibly with repeats; the list is shared with
        /// the constructor caller.
        /// </summary>
        protected List<string> attributes;
        /// <summary>
        /// Maps a method key (a combo's Name or a constructor key) to either an option label such
        /// as "Componentwise-Member" or user-written code.
        /// </summary>
        protected Dictionary<string, string> methods;
        /// <summary>
        /// Optional method name mapped to its code; optionalinfo holds the same keys, each with
        /// [parameter string, return type].
        /// </summary>
        private Dictionary<string, string> optional;
        private Dictionary<string, List<string>> optionalinfo;
        public System.Windows.Forms.ColumnHeader name;
        public System.Windows.Forms.ColumnHeader code;
        private System.Windows.Forms.ColumnHeader methodname;
        private System.Windows.Forms.ColumnHeader paras;
        private System.Windows.Forms.ColumnHeader rettype;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label17;

		public event ViewHandler2<IView2> saveData2
		{
			// Lock-free subscribe: combines the handler into a copy, then swaps it in only if h
			// still holds the value read; otherwise it retries with the newer value.
			add
			{
				ViewHandler2<IView2> h2 = this.h;
				ViewHandler2<IView2> h3;
				do
				{
					h3 = h2;
					ViewHandler2<IView2> value2 = (ViewHandler2<IView2>)Delegate.Combine(h3, value);
					h2 = Interlocked.CompareExchange<ViewHandler2<IView2>>(ref this.h, value2, h3);
				} while (h2 != h3);
			}
			// Same compare-and-swap retry loop as add, but removes the handler.
			remove
			{
				ViewHandler2<IView2> h2 = this.h;
				ViewHandler2<IView2> h3;
				do
				{
					h3 = h2;
					ViewHandler2<IView2> value2 = (ViewHandler2<IView2>)Delegate.Remove(h3, value);
					h2 = Interlocked.CompareExchange<ViewHandler2<IView2>>(ref this.h, value2, h3);
				} while (h2 != h3);
			}
		}

		public void setController(IController2 cont)
		{
			this.controller = cont;
		}

        /// <summary>
        /// Builds the controls only; no data fields are set.
        /// </summary>
        public ArbitrarySRPanel() {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the class name, source box and info box and disables the source box; it builds no
        /// controls.
        /// </summary>
        public ArbitrarySRPanel(string classname, RichTextBox box, TextBox info) {
            this.classname = classname;
            this.sourcebox = box;
            this.sourcebox.Enabled = false;
            this.functionInfo = info;
        }

        public ArbitrarySRPanel(List<string> attributes, Dictionary<string, string> methods, Dictionary<string, string> optional, Dictionary<string, List<string>> optionalinfo, string classname, RichTextBox box, bool m, bool sr, bool field, bool euclid, TextBox info) {
            this.attributes = attributes;
            this.methods = methods;
            this.optional = optional;
            this.optionalinfo = optionalinfo;
            this.classname = classname;
            this.sourcebox = box;
            // InitializeComponent calls SetItemChecked(0, true), which raises ItemCheck and sets
            // modul to true once classname is set. The flags are therefore assigned afterwards so
            // that the arguments win.
            InitializeComponent();
            this.modul = m;
            this.sr = sr;
            this.field = field;
            this.euclid = euclid;
            this.parameterstring = "";
            this.functionInfo = info;
            
            // updateView syncs controls from the flags and methods, then updateAttributes reloads
            // the base-type list from the config files.
            updateView();
            updateAttributes();
                
        }

        /// <summary>
        /// Strips the first and last character of each non-empty line and adds the result plus its
        /// "[]" array form. A 5-character line keeps characters 1 to 3. A one-character line gives
        /// Substring a length of -1, which throws.
        /// </summary>
        protected virtual void initSelections(string filename){
            String[] lines = System.IO.File.ReadAllLines(filename);
           foreach(string line in lines) {
               // The duplicate test looks only at the bare name, so the "[]" form is added once,
               // together with its first base name.
               if (line.Length!=0 && !comboBox1.Items.Contains(line.Substring(1,line.Length-2))) {
                   comboBox1.Items.Add(line.Substring(1, line.Length - 2));
                   comboBox1.Items.Add(line.Substring(1, line.Length - 2) + "[]");
               }
						
                }

        }

        /// <summary>
        /// Clears comboBox1, including the five entries set at design time, and refills it from six
        /// files read relative to the working directory. The call order sets the dropdown order; a
        /// missing file makes ReadAllLines throw.
        /// </summary>
        public virtual void updateAttributes(){
           
            comboBox1.Items.Clear();
            initSelections("config_modules.txt");
            initSelections("config_ASR.txt");
            initSelections("config_field.txt");
            initSelections("config_DP.txt");
            initSelections("config_euclid.txt");
            initSelections("config_main.txt");
           
        }

        /// <summary>
        /// Several combo Names ("Addition", "Multiplication", "==", "Zero", "One", "Subtraction",
        /// "Division", "&gt;", "LinearCombi", "ret") double as the method keys that methodKey,
        /// writeMethod, setParameterInfo and checkallRequirements compare against, so renaming one
        /// changes which key gets stored.
        /// </summary>
        private void InitializeComponent() {
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.selected = new System.Windows.Forms.ColumnHeader();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.constructorSelect = new System.Windows.Forms.ComboBox();
            this.constructor = new System.Windows.Forms.Button();
            this.constructorInput = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.plus = new System.Windows.Forms.ComboBox();
            this.mul = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Zerolabel = new System.Windows.Forms.Label();
            this.zero = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.one = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.equal = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.minus = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.div = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.linCombi = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.parameters = new System.Windows.Forms.ComboBox();
            this.ret = new System.Windows.Forms.ComboBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.addPara = new System.Windows.Forms.Button();
            this.listView2 = new System.Windows.Forms.ListView();
            this.button2 = new System.Windows.Forms.Button();
            this.reset = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(27, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Attributes, Constructors, Operators and Methods";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(29, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Select basetype(s):";
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.Color.LightCoral;
            this.comboBox1.ForeColor = System.Drawing.SystemColors.Info;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "int",
            "uint",
            "double",
            "LatticeZ",
            "LMonoidMaxTimes"});
            this.comboBox1.Location = new System.Drawing.Point(144, 35);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 2;
            this.comboBox1.DropDownStyle =System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.comboBox1_MouseWheel);
            // 
            // name
            // 
            this.name = new System.Windows.Forms.ColumnHeader();
            this.code = new System.Windows.Forms.ColumnHeader();
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name});
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.code});
            // listView1
            // 
           
            this.listView1.Location = new System.Drawing.Point(32, 62);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(233, 130);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.name.Tag = "";
            this.name.Text = "Selected basetype(s):";
            this.name.Width = 120;
            this.code.Tag = "";
            this.code.Text = "Name:";
            this.code.Width = 110;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
           
            this.checkedListBox1.ColumnWidth = 70;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "Attribute",
            "Eucl. Ring",
            "Semiring",
            "Field"});
            this.checkedListBox1.Location = new System.Drawing.Point(270, 35);
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(290, 19);
            this.checkedListBox1.TabIndex = 4;
            this.checkedListBox1.Enabled = true;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.SetItemChecked(0, true);
            // 
            // constructorSelect
            // 
            this.constructorSelect.FormattingEnabled = true;
            this.constructorSelect.Items.AddRange(new object[] {
            "Constructor(classname x)",
            "Constructor(selected attributes)",
            "Constructor(string str)"});
            this.constructorSelect.Location = new System.Drawing.Point(30, 227);
            this.constructorSelect.Name = "constructorSelect";
            this.constructorSelect.Size = new System.Drawing.Size(147, 21);
            this.constructorSelect.TabIndex = 5;
            this.constructorSelect.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.comboBox1_MouseWheel);
            // 
            // constructorInput
            // 
            this.constructorInput.FormattingEnabled = true;
            this.constructorInput.Items.AddRange(new object[] {
            "Componentwise-Member",
            "Write code"});
            this.constructorInput.Location = new System.Drawing.Point(30, 255);
            this.constructorInput.Name = "constructorInput";
            this.constructorInput.Size = new System.Drawing.Size(147, 21);
            this.constructorInput.TabIndex = 7;
            this.constructorInput.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(30, 208);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Constructor (Default Componentwise) :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-1, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Necessary parts:";
            // 
            // plus
            // 
            this.plus.FormattingEnabled = true;
            this.plus.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.plus.Location = new System.Drawing.Point(39, 25);
            this.plus.Name = "Addition";
            this.plus.Size = new System.Drawing.Size(107, 21);
            this.plus.TabIndex = 10;
            this.plus.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // mul
            // 
            this.mul.FormattingEnabled = true;
            this.mul.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.mul.Location = new System.Drawing.Point(39, 54);
            this.mul.Name = "Multiplication";
            this.mul.Size = new System.Drawing.Size(107, 21);
            this.mul.DropDownWidth = this.DropDownWidth(mul);
            this.mul.TabIndex = 12;
            this.mul.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 24);
            this.label5.TabIndex = 13;
            this.label5.Text = "+";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("DejaVu Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(20, 22);
            this.label6.TabIndex = 14;
            this.label6.Text = "*";
            // 
            // Zerolabel
            // 
            this.Zerolabel.AutoSize = true;
            this.Zerolabel.Location = new System.Drawing.Point(4, 114);
            this.Zerolabel.Name = "Zerolabel";
            this.Zerolabel.Size = new System.Drawing.Size(29, 13);
            this.Zerolabel.TabIndex = 17;
            this.Zerolabel.Text = "Zero";
            // 
            // zero
            // 
            this.zero.FormattingEnabled = true;
            this.zero.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.zero.Location = new System.Drawing.Point(39, 111);
            this.zero.Name = "Zero";
            this.zero.Size = new System.Drawing.Size(107, 21);
            this.zero.DropDownWidth = this.DropDownWidth(zero);
            this.zero.TabIndex = 18;
            this.zero.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 142);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "One";
            // 
            // one
            // 
            this.one.FormattingEnabled = true;
            this.one.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.one.Location = new System.Drawing.Point(39, 139);
            this.one.Name = "One";
            this.one.Size = new System.Drawing.Size(107, 21);
            this.one.DropDownWidth = this.DropDownWidth(one);
            this.one.TabIndex = 21;
            this.one.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightCoral;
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
            this.panel2.Location = new System.Drawing.Point(29, 287);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(236, 174);
            this.panel2.TabIndex = 23;
            // 
            // equal
            // 
            this.equal.FormattingEnabled = true;
            this.equal.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.equal.Location = new System.Drawing.Point(39, 83);
            this.equal.Name = "==";
            this.equal.Size = new System.Drawing.Size(107, 21);
            this.equal.DropDownWidth = this.DropDownWidth(equal);
            this.equal.TabIndex = 23;
            this.equal.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(3, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(34, 24);
            this.label8.TabIndex = 25;
            this.label8.Text = "==";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(295, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 24);
            this.label9.TabIndex = 24;
            this.label9.Text = "-";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(292, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Optional parts:";
            // 
            // minus
            // 
            this.minus.FormattingEnabled = true;
            this.minus.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.minus.Location = new System.Drawing.Point(315, 85);
            this.minus.Name = "Subtraction";
            this.minus.Size = new System.Drawing.Size(104, 21);
            this.minus.DropDownWidth = this.DropDownWidth(minus);
            this.minus.TabIndex = 26;
            this.minus.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(295, 114);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(16, 24);
            this.label11.TabIndex = 28;
            this.label11.Text = "/";
            // 
            // div
            // 
            this.div.FormattingEnabled = true;
            this.div.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
            this.div.Location = new System.Drawing.Point(315, 117);
            this.div.Name = "Division";
            this.div.Size = new System.Drawing.Size(104, 21);
            this.div.DropDownWidth = this.DropDownWidth(div);
            this.div.TabIndex = 29;
            this.div.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			ToolTip div_tooltip = new ToolTip();
			div_tooltip.SetToolTip(this.div, "Componentwise-Member only generates a usefull semiring for double based attributes!");
			// 
			// comboBox2
			// 
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Items.AddRange(new object[] {
            "Write code",
            "Componentwise-Member"});
			this.comboBox2.Location = new System.Drawing.Point(315, 149);
			this.comboBox2.Name = ">";
			this.comboBox2.Size = new System.Drawing.Size(104, 21);
			this.comboBox2.DropDownWidth = this.DropDownWidth(this.comboBox2);
			this.comboBox2.TabIndex = 36;
			this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label17.Location = new System.Drawing.Point(295, 146);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(22, 24);
			this.label17.TabIndex = 35;
			this.label17.Text = ">";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(296, 175);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(135, 13);
            this.label12.TabIndex = 31;
            this.label12.Text = "LinearCombination(set,vec)";
            // 
            // linCombi
            // 
            this.linCombi.FormattingEnabled = true;
            this.linCombi.Items.AddRange(new object[] {
            "Write code",
            "Largest-Solution",
            "Gauss-Elimination"});
            this.linCombi.Location = new System.Drawing.Point(299, 195);
            this.linCombi.Name = "LinearCombi";
            this.linCombi.Size = new System.Drawing.Size(116, 21);
            this.linCombi.DropDownWidth = this.DropDownWidth(linCombi);
            this.linCombi.TabIndex = 32;
            this.linCombi.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.panel3.Location = new System.Drawing.Point(283, 227);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(243, 234);
            this.panel3.TabIndex = 34;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(9, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(109, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Optional methods:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 35);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(66, 13);
            this.label14.TabIndex = 1;
            this.label14.Text = "Methdname:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 63);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Parameters:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(15, 92);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(62, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "Returntype:";
            // 
            // parameters
            // 
            this.parameters.FormattingEnabled = true;
            this.parameters.Items.AddRange(new object[] {
            "int",
            "uint",
            "double",
            "string",
            "List<string>",
            "List<double>",
            "List<int>",
            "List<NewClass>",
            "NewClass"});
            this.parameters.Location = new System.Drawing.Point(85, 63);
            this.parameters.DropDownWidth = this.DropDownWidth(parameters);
            this.parameters.Name = "parameters";
            this.parameters.Size = new System.Drawing.Size(65, 21);
            this.parameters.TabIndex = 4;
            // 
            // ret
            // 
            this.ret.FormattingEnabled = true;
            this.ret.Items.AddRange(new object[] {
            "int",
            "uint",
            "double",
            "string",
            "List<string>",
            "List<double>",
            "List<int>",
            "List<NewClass>",
            "NewClass"});
            this.ret.Location = new System.Drawing.Point(85, 91);
            this.ret.Name = "ret";
            this.ret.Size = new System.Drawing.Size(139, 21);
            this.ret.TabIndex = 5;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(88, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(133, 20);
            this.textBox1.TabIndex = 6;
            // 
            // addPara
            // 
            this.addPara.Location = new System.Drawing.Point(158, 62);
            this.addPara.Name = "addPara";
            this.addPara.Size = new System.Drawing.Size(34, 23);
            this.addPara.TabIndex = 7;
            this.addPara.Text = "add";
            this.addPara.UseVisualStyleBackColor = true;
            this.addPara.Click += new System.EventHandler(this.addPara_Click);
			ToolTip addTT = new ToolTip();
			addTT.SetToolTip(this.addPara, "Adds a parameter for your method, naming starts with a0 to an.");
			// 
			// reset
			// 
			this.reset.Location = new System.Drawing.Point(198, 62);
			this.reset.Name = "res";
			this.reset.Size = new System.Drawing.Size(30, 23);
			this.reset.TabIndex = 50;
			this.reset.Text = "re";
			this.reset.UseVisualStyleBackColor = true;
			this.reset.Click += new System.EventHandler(this.reset_Click);
			ToolTip resetTT = new ToolTip();
			resetTT.SetToolTip(this.reset, "Resets all your parameter settings!");
			// 
			// methodname
			// 
			this.methodname = new System.Windows.Forms.ColumnHeader();
			this.paras = new System.Windows.Forms.ColumnHeader();
			this.rettype = new System.Windows.Forms.ColumnHeader();
			this.listView2.Location = new System.Drawing.Point(18, 118);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(206, 123);
			this.listView2.TabIndex = 8;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.GridLines = true;
			this.listView2.HideSelection = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.methodname});
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.paras});
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.rettype});
			this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
            this.listView2.SelectedIndexChanged += new System.EventHandler(this.optionalView_SelectedIndexChanged);
            this.methodname.Tag = "";
            this.methodname.Text = "Methodname:";
            this.methodname.Width = 120;
            this.paras.Tag = "";
            this.paras.Text = "Parameters:";
            this.paras.Width = 110;
            this.rettype.Tag = "";
            this.rettype.Text = "Returntype:";
            this.rettype.Width = 110;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(165, 6);
            this.button2.Name = "activ";
            this.button2.Size = new System.Drawing.Size(58, 24);
            this.button2.TabIndex = 10;
            this.button2.Text = "activate";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.activate);
			ToolTip activeTT = new ToolTip();
			activeTT.SetToolTip(this.button2, "Activate the optional input panel.");
			// 
			// Form1
			// 
			this.Name = "Form1";
            this.Text = "Form1";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
			panelMain.Controls.Add(this.panel3);
			panelMain.Controls.Add(this.panel2);
			panelMain.Controls.Add(this.label1);
			panelMain.Controls.Add(this.label2);
			panelMain.Controls.Add(this.label3);
			panelMain.Controls.Add(this.label9);
			panelMain.Controls.Add(this.label10);
			panelMain.Controls.Add(this.label11);
			panelMain.Controls.Add(this.label12);
			panelMain.Controls.Add(this.comboBox1);
			panelMain.Controls.Add(this.listView1);
			panelMain.Controls.Add(this.checkedListBox1);
			panelMain.Controls.Add(this.constructorSelect);
			panelMain.Controls.Add(this.constructorInput);
			panelMain.Controls.Add(this.minus);
			panelMain.Controls.Add(this.div);
			panelMain.Controls.Add(this.linCombi);
			panelMain.Controls.Add(this.comboBox2);
			panelMain.Controls.Add(this.label17);
			panelMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			panelMain.Location = new System.Drawing.Point(4, 6);
			panelMain.Name = "Free";
			panelMain.TabIndex = 0;
			panelMain.Size = new System.Drawing.Size(530, 471);
            panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top ))
			| System.Windows.Forms.AnchorStyles.Right);
			this.BorderStyle = BorderStyle.Fixed3D;
			this.Controls.Add(panelMain);
		}

        /// <summary>
        /// Loads a chosen optional method row back into the editors: name into textBox1, parameters
        /// into parameterstring, return type into ret, and its code into the source box.
        /// </summary>
        private void optionalView_SelectedIndexChanged(object sender, EventArgs e) {

            if (((ListView)sender).SelectedItems.Count>0) {
                disableOtherPanels(ret);
                this.sourcebox.Enabled = true;
                string name = ((ListView)sender).SelectedItems[0].SubItems[0].Text;
                this.textBox1.Text = name;
                
                // optionalinfo must hold the name, or the indexer throws; writeMethod adds both
                // dictionaries together, so rows built by updateOptionalView have matching
                // entries.
                this.parameterstring = optionalinfo[name][0];
                this.ret.Text = optionalinfo[name][1];
                this.setParameterInfo(ret);
                if (optional.Keys.Contains(name)) {
                    this.sourcebox.Clear();
                    this.sourcebox.AppendText(optional[name]);
                    
                }

            }
        }

        /// <summary>
        /// On Delete, removes the selected optional methods from the view and from both
        /// dictionaries, then raises the update event.
        /// </summary>
        protected virtual void listView2_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                // Copies the selection first, because removing items from listView2 would change
                // SelectedItems while it is being iterated.
                List<ListViewItem> items = new List<ListViewItem>();
                for (int i = 0; i < listView2.SelectedItems.Count; i++) {
                    items.Add(listView2.SelectedItems[i]);
                }
                foreach(ListViewItem item in items){
                    
                    listView2.Items.Remove(item);
                    optional.Remove(item.Text);
                    optionalinfo.Remove(item.Text);
                   
                }

				try
				{
					// h is null when no one has subscribed; invoking it then throws, and the empty
					// catch absorbs that along with any exception from the handlers.
					this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
				} catch
				{
				}
            }
            // Runs on every key press, not only Delete, and rebuilds listView1 from attributes.
            genMemberNames();
        }

        /// <summary>
        /// Clears only the collected parameter types; functionInfo keeps its text until
        /// setParameterInfo runs again.
        /// </summary>
        private void reset_Click(object sender, System.EventArgs e)
		{
			parameterstring = "";
        }

        /// <summary>
        /// Appends one parameter type plus a trailing comma, for example "int,double,". For
        /// "NewClass" the classname is used as the type instead.
        /// </summary>
        private void addPara_Click(object sender, EventArgs e) {
            // Only items from the list count; text typed into the box without a selection is
            // ignored.
            if (parameters.SelectedIndex > -1) {
                if (parameters.Text == "NewClass") {
                    parameterstring = parameterstring + classname+",";
                } else {
                    parameterstring = parameterstring + parameters.Text + ",";
                }
            }
 
        }

        /// <summary>
        /// The sender is a Button, so every combo box in panelMain and panel2 is disabled. The
        /// combos in panel3 stay usable for the optional method editor.
        /// </summary>
        private void activate(object sender, EventArgs e) {
            disableOtherPanels((Control)sender);
        }


        /// <summary>
        /// Returns the stored code for an optional method, or "" when the name is unknown.
        /// </summary>
        private string getoptionalCode(string name) {
            
            if (optional.Keys.Contains(name)) {
                return optional[name];
            }
            return "";

        }

        /// <summary>
        /// For constructorInput, the key comes from constructorSelect's text. Otherwise, or when no
        /// constructor entry matches, the combo's Name is used, which disableOtherComponents may
        /// already have replaced with a constructor key.
        /// </summary>
        private string methodKey(ComboBox sender) {
            if (sender == constructorInput) {
                if (constructorSelect.Text == "Constructor(classname x)") { return "Constructor(Module)"; }
                if (constructorSelect.Text == "Constructor(selected attributes)") { return "Constructor(attributes)"; }
                if (constructorSelect.Text == "Constructor(string str)") { return "Constructor(string)"; }
            }
            return sender.Name;
        }

        /// <summary>
        /// Unlike disableOtherComponents, this leaves panel3 and textBox1 enabled and always makes
        /// ret the active combo. The info line therefore shows the optional method signature
        /// whatever the sender was.
        /// </summary>
        public virtual void disableOtherPanels(Control sender) {
            foreach (Control item in panelMain.Controls)
            {
                if (item is System.Windows.Forms.ComboBox && item != sender)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = false;
                }
            }

            foreach (Control item in panel2.Controls)
            {
                if (item is System.Windows.Forms.ComboBox && item != sender)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = false;
                }
            }

			
			sourcebox.Enabled = true;
			active = ret;
			 setParameterInfo(active);

        }


        /// <summary>
        /// ItemCheck fires before the check state changes, so e.NewValue is the state being
        /// entered. Checking item 1 (Eucl. Ring) or 3 (Field) also sets sr. Unchecking them leaves
        /// sr as it is, while unchecking item 2 clears sr even if 1 or 3 stays checked.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e) {
            // Before a class name exists, toggles change only the boxes, not the flags.
            if (!string.IsNullOrEmpty(classname)) {
                if (e.NewValue == CheckState.Checked) {
                    if (e.Index == 0) {
                        this.modul = true;
                    }
                    if (e.Index == 1) {
                        this.sr = true;
                        this.euclid = true;
                    }
                    if (e.Index == 2) {
                        this.sr = true;
                    }
                    if (e.Index == 3) {
                        this.sr = true;
                        this.field = true;
                    }
                } else {
                    if (e.Index == 0) {
                        this.modul = false;
                    }
                    if (e.Index == 1) {
                        this.euclid = false;
                    }
                    if (e.Index == 2) {
                        this.sr = false;
                    }
                    if (e.Index == 3) {
                        this.field = false;
                    }

                }

				try
				{
					this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
				} catch
				{
				}
            }
        }



        /// <summary>
        /// "Write code" only enters edit mode and loads any stored code for the key into the source
        /// box; the code is not stored here. Any other option is stored as the method's value
        /// through writeMethod.
        /// </summary>
        protected virtual void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(classname)) {
                if (((ComboBox)sender).Text == "Write code") {
                    disableOtherComponents((ComboBox)sender);
                    sourcebox.Enabled = true;
                    string name = ((ComboBox)sender).Name;
                    // Same constructor key mapping as methodKey.
                    if ((ComboBox)sender == constructorInput && constructorSelect.Text == "Constructor(classname x)") {
                        name = "Constructor(Module)";
                    }
                    if ((ComboBox)sender == constructorInput && constructorSelect.Text == "Constructor(selected attributes)") {
                        name = "Constructor(attributes)";
                    }
                    if ((ComboBox)sender == constructorInput && constructorSelect.Text =="Constructor(string str)") {
                        name = "Constructor(string)";
                    }
                    if (methods.Keys.Contains(name)) {
                        sourcebox.Clear();
                        sourcebox.AppendText(methods[name]);
                    }
                } else {if (((ComboBox)sender).Text == "Largest-Solution") {
                        if (methods.Keys.Contains("Division")) {
                            writeMethod(((ComboBox)sender).Text, ((ComboBox)sender).Name, (ComboBox)sender);
                        } else {
                            ((ComboBox)sender).SelectedText = "";
                            ((ComboBox)sender).SelectedText = "";
                            MessageBox.Show("You must first define the Division!", "Info", MessageBoxButtons.OK);
                        }
                    } else {
                        // For example, choosing "Componentwise-Member" on plus stores
                        // methods["Addition"] = "Componentwise-Member".
                        writeMethod(((ComboBox)sender).Text, methodKey((ComboBox)sender), (ComboBox)sender);
                    }
                }
            } else {
                ((ComboBox)sender).SelectedText = "";
                ((ComboBox)sender).SelectedText = "";
                // Without a class name the choice is blanked out and nothing is stored.
                MessageBox.Show("First define a classname!", "Info",
                    MessageBoxButtons.OK);
            }
        }







        /// <summary>
        /// With sender ret, this saves an optional method: textBox1 is the name, the source box the
        /// code, and optionalinfo gets [parameterstring, return type or ""]. For any other sender,
        /// text is stored under the key box. An existing key is replaced only after a Yes in the
        /// override prompt.
        /// </summary>
        public virtual void writeMethod(String text, String box, ComboBox sender) {
            if (sender.Name == "ret") {
                        // A null classname passes this test and fails only later, when the other
                        // conditions are checked.
                        if (classname != "" && attributes.Count > 0) {
                            if (textBox1.Text != "" && sourcebox.Text != "") {

                                List<string> input = new List<string>();
                                input.Add(parameterstring);
                                if (ret.SelectedIndex > -1) {
                                    input.Add(ret.Text);

                                } else {
                                    input.Add("");
                                }
                                // A new name is added straight away; only an existing name
                                // triggers the override prompt.
                                if (!optional.Keys.Contains(textBox1.Text)) {
                                    optional.Add(textBox1.Text, sourcebox.Text);
                                    optionalinfo.Add(textBox1.Text, input);
                                } else {
                                    MsgBoxResult result = Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", Microsoft.VisualBasic.MsgBoxStyle.YesNo, "Override");
                                    if (result == MsgBoxResult.Yes) {
                                        optional[textBox1.Text] = sourcebox.Text;
                                        optionalinfo[textBox1.Text] = input;
                                    }
                                }

                                // The list is rebuilt from optional, so the view shows the
                                // dictionary even when the override is declined.
                                updateOptionalView();

                                try
                                {
                                    this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
                                }
                                catch {
                                }
                            } else {
                                MessageBox.Show("No methodname or source code defined.", "Info",
                                MessageBoxButtons.OK);
                            }

                        } else {
                            MessageBox.Show("No classname or no basetypes selected! \nPlease define some classname or basetypes!", "Info",
                            MessageBoxButtons.OK);
                        }
            } else {
                // Stored only if there is text and at least one base type; otherwise the message
                // depends on which of the two is missing.
                if (text != "" && attributes.Count > 0) {
                    if (methods.Keys.Contains(box)) {
						MsgBoxResult result = Interaction.MsgBox("Do you want to override the existing selection/implementation ? ", Microsoft.VisualBasic.MsgBoxStyle.YesNo, "Override");
                        if (result == MsgBoxResult.Yes) {
                            methods[box] = text;
                        }
                    } else {
                        methods.Add(box, text);
                    }

                    try
                    {
						this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
                    }
                    catch {
                    }
                } else {
                    if (attributes.Count == 0) {
                        MessageBox.Show("First define the basetypes of the semiring-class!", "Info",
                            MessageBoxButtons.OK);
                    } else {
                        MessageBox.Show("Press Help for information how to use the sourceBox!", "Info",
                            MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Enters edit mode for one combo: disables every other combo in the three panels and the
        /// method name box, then records the sender as active.
        /// </summary>
        public virtual void disableOtherComponents(ComboBox sender) {
            foreach (Control item in panelMain.Controls)
            {
                if (item is System.Windows.Forms.ComboBox && item != sender)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = false;
                }
            }

            foreach (Control item in panel2.Controls)
            {
                if (item is System.Windows.Forms.ComboBox && item != sender)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = false;
                }
            }

            foreach (Control item in panel3.Controls)
            {
                if (item is System.Windows.Forms.ComboBox && item != sender)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = false;
                }
            }
            this.textBox1.Enabled = false;
            this.active = sender;
            // Renames constructorInput to the chosen constructor key so that active.Name reads as
            // a method key. The test matches only while the Name is still "constructorInput", so
            // the rename holds until activateAll restores it.
            if (sender.Name == "constructorInput") {
                if (constructorSelect.Text == "Constructor(classname x)") {
                    active.Name = "Constructor(Module)";
                }
                if (constructorSelect.Text == "Constructor(selected attributes)") {
                    active.Name = "Constructor(attributes)";
                }
                if (constructorSelect.Text == "Constructor(string str)")
                {
                    active.Name = "Constructor(string)";
                }
            }

            setParameterInfo(active);

        }

        /// <summary>
        /// Writes a signature preview into functionInfo, chosen by the combo's Name. Zero, One and
        /// the operators fall to the default binary-operator text, for example "Binaryoperator:
        /// Addition  (R a,R b)" for classname R.
        /// </summary>
        protected void setParameterInfo(ComboBox active) {
            switch (active.Name) {
                case"Constructor(Module)":
                functionInfo.Text = "Constructor (" + classname + " x)";
                break;
                case "Constructor(attributes)":
                // With two attributes, text is " a0 a1" and the preview reads "Constructor (R[ a0
                // a1)".
                String text = "";
                for(int i = 0; i < attributes.Count(); i++){
                       text = text +" a" + i;
                    }
                functionInfo.Text = "Constructor ("+classname+"["+text+")";
                break;
                case "Constructor(string)":
                functionInfo.Text = "Constructor (string str)";
                break;
                case "LinearCombi":
                functionInfo.Text = "LinearCombination<" +classname + "> (List<"+ classname+"[]> set, "+classname+ "[] vec)";
                break;
                case "ret":
                // Shows "void" until a return type is chosen.
                String returnType = "void";
                if (ret.SelectedItem != null) {
                    returnType = ret.SelectedItem.ToString();
                }
                // The trailing comma leaves an empty last element, so the loop stops one short.
                // For "int,double," the pieces are int, double, "" and the result is "int
                // a0,double a1". An empty string splits to one element and gives "()".
                String[] parameterRaw = this.parameterstring.Split(',');
                String finalString = "";
                for (int i = 0; i < (parameterRaw.Length)-1; i++) {
                    finalString = finalString + parameterRaw[i] + " a"+i;
                    if (i < (parameterRaw.Length) - 2) {finalString = finalString + ",";}
                }
                functionInfo.Text = returnType+" "+textBox1.Text+" ("+finalString+")";
                break;
                default:
                functionInfo.Text = "Binaryoperator: " + active.Name + "  ("+classname+" a,"+classname+" b)";
                break;
            }
        }

        /// <summary>
        /// Leaves edit mode: re-enables every combo in the three panels and the name box, clears
        /// active, restores constructorInput's Name, and disables the source box again.
        /// </summary>
        public virtual void activateAll() {
            foreach (Control item in panelMain.Controls)
            {
                if (item is System.Windows.Forms.ComboBox)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = true;
                }
            }
            foreach (Control item in panel2.Controls)
            {
                if (item is System.Windows.Forms.ComboBox)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = true;
                }
            }
            foreach (Control item in panel3.Controls)
            {
                if (item is System.Windows.Forms.ComboBox)
                {
                    ((System.Windows.Forms.ComboBox)item).Enabled = true;
                }
            }
            this.textBox1.Enabled = true;
            this.active = null;
            this.constructorInput.Name = "constructorInput";
            sourcebox.Enabled = false;
            
        }

        /// <summary>
        /// Returns the combo being edited, or null after activateAll.
        /// </summary>
        public ComboBox getActiveOne() {
            return this.active;
                
        }

        /// <summary>
        /// On Delete, removes the selected base types, raises the update event, and renumbers the
        /// member names.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.classname))
            {
                if (e.KeyCode == Keys.Delete)
                {
                    List<ListViewItem> items = new List<ListViewItem>();
                    for (int i = 0; i < this.listView1.SelectedItems.Count; i++)
                    {
                        items.Add(this.listView1.SelectedItems[i]);
                    }
                    foreach (ListViewItem item in items)
                    {
                        this.listView1.Items.Remove(item);
                        // List.Remove drops the first equal entry, not necessarily the deleted
                        // row. With [int, double, int], deleting row 3 leaves [double, int], shown
                        // as mem0 and mem1.
                        attributes.Remove(item.Text);

                    }

                    try
                    {
						this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
                    }
                    catch
                    {
                    }
                    this.genMemberNames();
                }
            } else
            {
                MessageBox.Show("No classname! Please define some classname!", "Info",
                            MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Marks wheel events as handled so scrolling does not change the selection. For comboBox1,
        /// each selection change appends an attribute.
        /// </summary>
        protected void comboBox1_MouseWheel(object sender, MouseEventArgs e) {
			((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Cancels every column resize by restoring the current width, so the columns stay fixed.
        /// </summary>
        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {
            e.Cancel = true;
            e.NewWidth = ((ListView)sender).Columns[e.ColumnIndex].Width;
        }







        /// <summary>
        /// Every selection appends the type, so picking the same type twice gives two attributes.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Compares only with "", so a null classname passes here, unlike the IsNullOrEmpty
            // checks in the other handlers.
            if (this.classname!="") {
                attributes.Add(comboBox1.Text);

                try
                {
                    this.h(this, new ViewEventUpdateDataFree("Free", this.classname, this.attributes, this.methods, this.optional, this.optionalinfo, modul, sr, field, euclid));
                }
                catch
                {
                }
                this.genMemberNames();
            } else
            {
                MessageBox.Show("No classname!", "Info",
                            MessageBoxButtons.OK);
            }
            

        }

        /// <summary>
        /// Member names are positional: attribute i is shown as "mem" + i, so removing an attribute
        /// shifts the names after it.
        /// </summary>
        protected void genMemberNames() {
            
            listView1.Items.Clear();
            for (int i = 0; i < attributes.Count; i++) {
                ListViewItem item = new ListViewItem(attributes[i]);
                item.SubItems.Add("mem" + i);
                listView1.Items.Add(item);
            }
        }


        /// <summary>
        /// Lists each optional method with its parameter string and return type; every key in
        /// optional must also be in optionalinfo.
        /// </summary>
        private void updateOptionalView() {
            listView2.Items.Clear();
            foreach (KeyValuePair<string, string> entry in optional) {
                ListViewItem item = new ListViewItem(entry.Key);
                item.SubItems.Add(optionalinfo[entry.Key][0]);
                item.SubItems.Add(optionalinfo[entry.Key][1]);
                listView2.Items.Add(item);
            }
        }

        /// <summary>
        /// Addition, Multiplication, Zero, One and == are always required and fail silently. &gt;
        /// is needed for a field or Euclidean ring, and Subtraction and Division for a field, each
        /// with a message. LinearCombi needs Division.
        /// </summary>
        public virtual bool checkallRequirements() {
            if (!methods.Keys.Contains("Addition")) {
                return false;
            }
            if (!methods.Keys.Contains("Multiplication")) {
                return false;
            }
            if (!methods.Keys.Contains("Zero")) {
                return false;
            }
            if (!methods.Keys.Contains("One")) {
                return false;
            }
            if (!methods.Keys.Contains("==")) {
                return false;
            }
            if (!methods.Keys.Contains(">")) {
                if (field||euclid) {
                    MessageBox.Show("You must define the > operation!");
                    return false;    
                }
            }

            if (!methods.Keys.Contains("Subtraction") && field) {
                MessageBox.Show("You must define the - operation!");
                return false;
            }
            if (!methods.Keys.Contains("Division") && field) {
                MessageBox.Show("You must define the / operation!");
                return false;
            }
            if (methods.Keys.Contains("LinearCombi") && !methods.Keys.Contains("Division")) {
                MessageBox.Show("You must define the / operation, because of LargestSolution!");
                return false;
            }
            // Reached only when every check passes; missing constructors are added to the shared
            // methods as "Componentwise-Member", so this call changes the caller's dictionary.
            if (!methods.Keys.Contains("Constructor(Module)")) {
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
            return true;
        }



        /// <summary>
        /// Syncs the checkboxes from the flags, the combo texts from the stored method values, then
        /// the optional method list.
        /// </summary>
        private void updateView() {
            genMemberNames();
            if (this.modul) {
                this.checkedListBox1.SetItemChecked(0, true);
            } else {
                this.checkedListBox1.SetItemChecked(0, false);
            }
            // A field implies a semiring, so sr is set before item 2 is synced.
            if (this.field) {
                this.checkedListBox1.SetItemChecked(3, true);
                this.sr = true;
            } else {
                this.checkedListBox1.SetItemChecked(3, false);
            }
            if (this.sr) {
                this.checkedListBox1.SetItemChecked(2, true);
            } else {
                this.checkedListBox1.SetItemChecked(2, false);
            }
            // Euclid is handled after item 2 is synced. With euclid set and sr clear, sr becomes
            // true but the Semiring box has already been written as unchecked.
            if (this.euclid) {
                checkedListBox1.SetItemChecked(1, true);
                this.sr = true;
            } else {
                this.checkedListBox1.SetItemChecked(1, false);
            }



            
            foreach (KeyValuePair<string, string> entry in this.methods) {
                

                switch (entry.Key) {
                    case "LinearCombi":
                        // The value is either an option label or code, so a substring test picks
                        // the label; anything else shows as "Write code".
                        if (entry.Value.Contains("Gauss")) {
                            this.linCombi.SelectedText = "Gauss-Elimination(Default fields)";
                        } else {
                            this.linCombi.SelectedText = "Write code";
                        }
                        break;
                    case "Zero":
                        if (entry.Value.Contains("Componentwise-Member")) {
                            this.zero.SelectedText = entry.Value;
                        } else {
                            this.zero.SelectedText = "Write code";
                        }
                        break;
                    case "One":
                        if (entry.Value.Contains("Componentwise-Member")) {
                            this.one.SelectedText = entry.Value;
                        } else {
                            this.one.SelectedText = "Write code";
                        }
                        break;
                    case "Addition":
                        if (entry.Value.Contains("Componentwise-Member")) {
                            this.plus.SelectedText = entry.Value;
                        } else {
                            this.plus.SelectedText = "Write code";
                        }
                        break;
                    case "Multiplication":
                        if (entry.Value.Contains("Componentwise-Member")) {
                            this.mul.SelectedText = entry.Value;
                        } else {
                            this.mul.SelectedText = "Write code";
                        }
                        break;
                    case "Subtraction":
                        if (entry.Value.Contains("Componentwise-Member"))
                        {
                            this.minus.SelectedText = entry.Value;
                        }
                        else
                        {
                            this.minus.SelectedText = "Write code";
                        }
                        break;
                    // Division and > always show "Write code", whatever their stored value.
                    case "Division":
                        this.div.SelectedText = "Write code";
                        break;
                    case ">":
						this.comboBox2.SelectedText = "Write code";
						break;
					case "==":
                        if (entry.Value.Contains("Componentwise-Member"))
                        {
                            this.equal.SelectedText = entry.Value;
                        }
                        else
                        {
                            this.equal.SelectedText = "Write code";
                        }
                        break;
                }
                
                
            }
            this.updateOptionalView();
        }

        /// <summary>
        /// Measures each item through a temporary Label's PreferredWidth and returns the largest,
        /// or 0 for an empty combo.
        /// </summary>
        private int DropDownWidth(ComboBox myCombo) {
            int maxWidth = 0, temp = 0;
            Label label1 = new Label();

            foreach (var obj in myCombo.Items) {
                label1.Text = obj.ToString();
                temp = label1.PreferredWidth;
                if (temp > maxWidth) {
                    maxWidth = temp;
                }
            }
            label1.Dispose();
            return maxWidth;

        }

        public bool getSR() {
            return this.sr;
        }
        public bool getModul() {
            return this.modul;
        }
        public bool getField() {
            return this.field;
        }

        internal bool getEuclid() {
            return this.euclid;
        }
    }
}
