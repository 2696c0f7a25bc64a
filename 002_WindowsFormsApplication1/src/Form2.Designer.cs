namespace Analysis_Part
{
    partial class Form2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ladenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label8 = new System.Windows.Forms.Label();
            this.vis_panel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.generateMatrix = new System.Windows.Forms.Button();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.generateFiniteSemiring = new System.Windows.Forms.Button();
            this.generator = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.matrixInputBox = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.matrixinput = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.semiring = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.col_nrs = new System.Windows.Forms.TextBox();
            this.matrixBox2 = new System.Windows.Forms.RichTextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.startAlgorithmB_result = new System.Windows.Forms.Button();
            this.startAlgorithmB_complete = new System.Windows.Forms.Button();
            this.startAlgorithmB_opt = new System.Windows.Forms.Button();
            this.control_panel = new System.Windows.Forms.Panel();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.computeCTS_bisim = new System.Windows.Forms.Button();
            this.computeTreshold = new System.Windows.Forms.Button();
            this.start_up_to_Algorihtm = new System.Windows.Forms.Button();
            this.image = new System.Windows.Forms.CheckBox();
            this.lineNumbers_For_RichTextBox1 = new LineNumbers.LineNumbers_For_RichTextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.label10 = new System.Windows.Forms.Label();
            this.dimension = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            this.vis_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.control_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.speichernToolStripMenuItem,
            this.ladenToolStripMenuItem,
            this.saveResultsToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            // 
            // speichernToolStripMenuItem
            // 
            this.speichernToolStripMenuItem.Name = "speichernToolStripMenuItem";
            resources.ApplyResources(this.speichernToolStripMenuItem, "speichernToolStripMenuItem");
            this.speichernToolStripMenuItem.Click += new System.EventHandler(this.speichernToolStripMenuItem_Click);
            // 
            // ladenToolStripMenuItem
            // 
            this.ladenToolStripMenuItem.Name = "ladenToolStripMenuItem";
            resources.ApplyResources(this.ladenToolStripMenuItem, "ladenToolStripMenuItem");
            this.ladenToolStripMenuItem.Click += new System.EventHandler(this.ladenToolStripMenuItem_Click);
            // 
            // saveResultsToolStripMenuItem
            // 
            this.saveResultsToolStripMenuItem.Name = "saveResultsToolStripMenuItem";
            resources.ApplyResources(this.saveResultsToolStripMenuItem, "saveResultsToolStripMenuItem");
            this.saveResultsToolStripMenuItem.Click += new System.EventHandler(this.saveResultsToolStripMenuItem_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // vis_panel
            // 
            resources.ApplyResources(this.vis_panel, "vis_panel");
            this.vis_panel.Controls.Add(this.label8);
            this.vis_panel.Controls.Add(this.pictureBox1);
            this.vis_panel.Name = "vis_panel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // generateMatrix
            // 
            resources.ApplyResources(this.generateMatrix, "generateMatrix");
            this.generateMatrix.Name = "generateMatrix";
            this.generateMatrix.UseVisualStyleBackColor = true;
            this.generateMatrix.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // listView2
            // 
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView2.GridLines = true;
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Tag = "";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // comboBox2
            // 
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.comboBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox2_KeyPress);
            this.comboBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBox2_KeyUp);
            this.comboBox2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBox2_MouseClick);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.comboBox3);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.generateFiniteSemiring);
            this.panel1.Controls.Add(this.generator);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Name = "panel1";
            // 
            // comboBox3
            // 
            resources.ApplyResources(this.comboBox3, "comboBox3");
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Items.AddRange(new object[] {
            resources.GetString("comboBox3.Items"),
            resources.GetString("comboBox3.Items1"),
            resources.GetString("comboBox3.Items2")});
            this.comboBox3.Name = "comboBox3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.label9.Name = "label9";
            // 
            // generateFiniteSemiring
            // 
            resources.ApplyResources(this.generateFiniteSemiring, "generateFiniteSemiring");
            this.generateFiniteSemiring.Name = "generateFiniteSemiring";
            this.generateFiniteSemiring.UseVisualStyleBackColor = true;
            this.generateFiniteSemiring.Click += new System.EventHandler(this.button4_Click);
            // 
            // generator
            // 
            resources.ApplyResources(this.generator, "generator");
            this.generator.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.generator.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.generator.Name = "generator";
            this.generator.UseVisualStyleBackColor = false;
            this.generator.Click += new System.EventHandler(this.generator_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // matrixInputBox
            // 
            resources.ApplyResources(this.matrixInputBox, "matrixInputBox");
            this.matrixInputBox.Name = "matrixInputBox";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // matrixinput
            // 
            resources.ApplyResources(this.matrixinput, "matrixinput");
            this.matrixinput.Name = "matrixinput";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.semiring});
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // name
            // 
            this.name.Tag = "";
            resources.ApplyResources(this.name, "name");
            // 
            // semiring
            // 
            resources.ApplyResources(this.semiring, "semiring");
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // col_nrs
            // 
            resources.ApplyResources(this.col_nrs, "col_nrs");
            this.col_nrs.Name = "col_nrs";
            // 
            // matrixBox2
            // 
            resources.ApplyResources(this.matrixBox2, "matrixBox2");
            this.matrixBox2.Name = "matrixBox2";
            this.matrixBox2.TextChanged += new System.EventHandler(this.matrixBox2_TextChanged);
            this.matrixBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.matrixBox2_KeyPress);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBox1_KeyPress);
            this.comboBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyUp);
            this.comboBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBox1_MouseClick);
            // 
            // startAlgorithmB_result
            // 
            resources.ApplyResources(this.startAlgorithmB_result, "startAlgorithmB_result");
            this.startAlgorithmB_result.Name = "startAlgorithmB_result";
            this.startAlgorithmB_result.UseVisualStyleBackColor = true;
            this.startAlgorithmB_result.Click += new System.EventHandler(this.button5_Click_1);
            // 
            // startAlgorithmB_complete
            // 
            resources.ApplyResources(this.startAlgorithmB_complete, "startAlgorithmB_complete");
            this.startAlgorithmB_complete.Name = "startAlgorithmB_complete";
            this.startAlgorithmB_complete.UseVisualStyleBackColor = true;
            this.startAlgorithmB_complete.Click += new System.EventHandler(this.button2_Click);
            // 
            // startAlgorithmB_opt
            // 
            resources.ApplyResources(this.startAlgorithmB_opt, "startAlgorithmB_opt");
            this.startAlgorithmB_opt.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.startAlgorithmB_opt.Name = "startAlgorithmB_opt";
            this.startAlgorithmB_opt.UseVisualStyleBackColor = false;
            this.startAlgorithmB_opt.Click += new System.EventHandler(this.button3_Click);
            // 
            // control_panel
            // 
            this.control_panel.AllowDrop = true;
            resources.ApplyResources(this.control_panel, "control_panel");
            this.control_panel.Controls.Add(this.dimension);
            this.control_panel.Controls.Add(this.label10);
            this.control_panel.Controls.Add(this.checkedListBox1);
            this.control_panel.Controls.Add(this.richTextBox1);
            this.control_panel.Controls.Add(this.computeCTS_bisim);
            this.control_panel.Controls.Add(this.computeTreshold);
            this.control_panel.Controls.Add(this.start_up_to_Algorihtm);
            this.control_panel.Controls.Add(this.image);
            this.control_panel.Controls.Add(this.startAlgorithmB_opt);
            this.control_panel.Controls.Add(this.startAlgorithmB_complete);
            this.control_panel.Controls.Add(this.startAlgorithmB_result);
            this.control_panel.Controls.Add(this.comboBox1);
            this.control_panel.Controls.Add(this.lineNumbers_For_RichTextBox1);
            this.control_panel.Controls.Add(this.matrixBox2);
            this.control_panel.Controls.Add(this.col_nrs);
            this.control_panel.Controls.Add(this.label6);
            this.control_panel.Controls.Add(this.listView1);
            this.control_panel.Controls.Add(this.label2);
            this.control_panel.Controls.Add(this.matrixinput);
            this.control_panel.Controls.Add(this.label3);
            this.control_panel.Controls.Add(this.matrixInputBox);
            this.control_panel.Controls.Add(this.panel1);
            this.control_panel.Controls.Add(this.textBox1);
            this.control_panel.Controls.Add(this.label5);
            this.control_panel.Controls.Add(this.textBox2);
            this.control_panel.Controls.Add(this.label1);
            this.control_panel.Controls.Add(this.label4);
            this.control_panel.Controls.Add(this.comboBox2);
            this.control_panel.Controls.Add(this.listView2);
            this.control_panel.Controls.Add(this.generateMatrix);
            this.control_panel.Name = "control_panel";
            // 
            // checkedListBox1
            // 
            resources.ApplyResources(this.checkedListBox1, "checkedListBox1");
            this.checkedListBox1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            resources.GetString("checkedListBox1.Items"),
            resources.GetString("checkedListBox1.Items1")});
            this.checkedListBox1.MultiColumn = true;
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            // 
            // computeCTS_bisim
            // 
            resources.ApplyResources(this.computeCTS_bisim, "computeCTS_bisim");
            this.computeCTS_bisim.Name = "computeCTS_bisim";
            this.computeCTS_bisim.UseVisualStyleBackColor = true;
            this.computeCTS_bisim.Click += new System.EventHandler(this.computeCTS_bisim_Click);
            // 
            // computeTreshold
            // 
            resources.ApplyResources(this.computeTreshold, "computeTreshold");
            this.computeTreshold.Name = "computeTreshold";
            this.computeTreshold.UseVisualStyleBackColor = true;
            this.computeTreshold.Click += new System.EventHandler(this.button8_Click);
            // 
            // start_up_to_Algorihtm
            // 
            resources.ApplyResources(this.start_up_to_Algorihtm, "start_up_to_Algorihtm");
            this.start_up_to_Algorihtm.Name = "start_up_to_Algorihtm";
            this.start_up_to_Algorihtm.UseVisualStyleBackColor = true;
            this.start_up_to_Algorihtm.Click += new System.EventHandler(this.button7_Click);
            // 
            // image
            // 
            resources.ApplyResources(this.image, "image");
            this.image.Name = "image";
            this.image.UseVisualStyleBackColor = true;
            // 
            // lineNumbers_For_RichTextBox1
            // 
            this.lineNumbers_For_RichTextBox1._SeeThroughMode_ = false;
            this.lineNumbers_For_RichTextBox1.AutoSizing = true;
            this.lineNumbers_For_RichTextBox1.BackgroundGradient_AlphaColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.lineNumbers_For_RichTextBox1.BackgroundGradient_BetaColor = System.Drawing.Color.LightSteelBlue;
            this.lineNumbers_For_RichTextBox1.BackgroundGradient_Direction = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.lineNumbers_For_RichTextBox1.BorderLines_Color = System.Drawing.Color.SlateGray;
            this.lineNumbers_For_RichTextBox1.BorderLines_Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.lineNumbers_For_RichTextBox1.BorderLines_Thickness = 1F;
            this.lineNumbers_For_RichTextBox1.DockSide = LineNumbers.LineNumbers_For_RichTextBox.LineNumberDockSide.Left;
            this.lineNumbers_For_RichTextBox1.GridLines_Color = System.Drawing.Color.SlateGray;
            this.lineNumbers_For_RichTextBox1.GridLines_Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.lineNumbers_For_RichTextBox1.GridLines_Thickness = 1F;
            this.lineNumbers_For_RichTextBox1.LineNrs_Alignment = System.Drawing.ContentAlignment.TopRight;
            this.lineNumbers_For_RichTextBox1.LineNrs_AntiAlias = true;
            this.lineNumbers_For_RichTextBox1.LineNrs_AsHexadecimal = false;
            this.lineNumbers_For_RichTextBox1.LineNrs_ClippedByItemRectangle = true;
            this.lineNumbers_For_RichTextBox1.LineNrs_LeadingZeroes = true;
            this.lineNumbers_For_RichTextBox1.LineNrs_Offset = new System.Drawing.Size(0, 0);
            resources.ApplyResources(this.lineNumbers_For_RichTextBox1, "lineNumbers_For_RichTextBox1");
            this.lineNumbers_For_RichTextBox1.MarginLines_Color = System.Drawing.Color.SlateGray;
            this.lineNumbers_For_RichTextBox1.MarginLines_Side = LineNumbers.LineNumbers_For_RichTextBox.LineNumberDockSide.Right;
            this.lineNumbers_For_RichTextBox1.MarginLines_Style = System.Drawing.Drawing2D.DashStyle.Solid;
            this.lineNumbers_For_RichTextBox1.MarginLines_Thickness = 1F;
            this.lineNumbers_For_RichTextBox1.Name = "lineNumbers_For_RichTextBox1";
            this.lineNumbers_For_RichTextBox1.ParentRichTextBox = this.matrixBox2;
            this.lineNumbers_For_RichTextBox1.Show_BackgroundGradient = true;
            this.lineNumbers_For_RichTextBox1.Show_BorderLines = true;
            this.lineNumbers_For_RichTextBox1.Show_GridLines = true;
            this.lineNumbers_For_RichTextBox1.Show_LineNrs = true;
            this.lineNumbers_For_RichTextBox1.Show_MarginLines = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // dimension
            // 
            resources.ApplyResources(this.dimension, "dimension");
            this.dimension.Name = "dimension";
            // 
            // Form2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.Controls.Add(this.vis_panel);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.control_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form2";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.vis_panel.ResumeLayout(false);
            this.vis_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.control_panel.ResumeLayout(false);
            this.control_panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem speichernToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ladenToolStripMenuItem;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel vis_panel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem saveResultsToolStripMenuItem;
        private System.Windows.Forms.Button generateMatrix;
        private System.Windows.Forms.ListView listView2;
        public System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button generateFiniteSemiring;
        private System.Windows.Forms.Button generator;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RichTextBox matrixInputBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label matrixinput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listView1;
        public System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader semiring;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox col_nrs;
        private System.Windows.Forms.RichTextBox matrixBox2;
        private LineNumbers.LineNumbers_For_RichTextBox lineNumbers_For_RichTextBox1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button startAlgorithmB_result;
        private System.Windows.Forms.Button startAlgorithmB_complete;
        private System.Windows.Forms.Button startAlgorithmB_opt;
        private System.Windows.Forms.Panel control_panel;
        private System.Windows.Forms.CheckBox image;
        private System.Windows.Forms.Button start_up_to_Algorihtm;
        private System.Windows.Forms.Button computeCTS_bisim;
        private System.Windows.Forms.Button computeTreshold;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.TextBox dimension;
        private System.Windows.Forms.Label label10;
    }
}
