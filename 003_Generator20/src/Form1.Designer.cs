namespace Generator_2._0
{
    /// <summary>
    /// Main class for the SR generator, which is used to generate semirings to components
    /// that can be used in ASR-algorithms. Therefore the generated files have to be inserted
    /// and compiled as components in the referring environment.
    /// </summary>
   
    public partial class Form1
    {
        #region actions

        private System.ComponentModel.IContainer components = null;

        //Release all resources used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Build Form1.cs

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.sourceBox = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.code_generation = new System.Windows.Forms.Button();
            this.compile_build = new System.Windows.Forms.Button();
            this.semiauto_sr = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.current = new System.Windows.Forms.TextBox();
            this.setName = new System.Windows.Forms.Button();
            this.classname_box = new System.Windows.Forms.ComboBox();
            this.fullauto_sr = new System.Windows.Forms.CheckedListBox();
            this.delete_sr = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.reset = new System.Windows.Forms.Button();
            this.help = new System.Windows.Forms.Button();
            this.helppanel = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.addUsercode = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(740, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 26);
            this.label1.TabIndex = 24;
            this.label1.Text = "Source Box:\r\n\r\n";
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right;
            this.richTextBox1.Location = new System.Drawing.Point(19, 525);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(1090, 70);
            this.richTextBox1.TabIndex = 25;
            this.richTextBox1.Text = "";
            this.sourceBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.sourceBox.Enabled = false;
            this.sourceBox.Location = new System.Drawing.Point(743, 101);
            this.sourceBox.Name = "sourceBox";
            this.sourceBox.Size = new System.Drawing.Size(365, 413);
            this.sourceBox.TabIndex = 26;
            this.sourceBox.Text = "";
            this.panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel2.Location = new System.Drawing.Point(192, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(540, 480);
            this.panel2.TabIndex = 27;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(46, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 26);
            this.label4.TabIndex = 16;
            this.label4.Text = "class name:\r\n\r\n";
            this.code_generation.Location = new System.Drawing.Point(17, 403);
            this.code_generation.Name = "code_generation";
            this.code_generation.Size = new System.Drawing.Size(117, 23);
            this.code_generation.TabIndex = 15;
            this.code_generation.Text = "generate code\r\n";
            this.code_generation.UseVisualStyleBackColor = true;
            this.code_generation.Click += new System.EventHandler(this.code_generation_Click_1);
            this.compile_build.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.compile_build.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.compile_build.Location = new System.Drawing.Point(17, 438);
            this.compile_build.Name = "compile_build";
            this.compile_build.Size = new System.Drawing.Size(117, 23);
            this.compile_build.TabIndex = 20;
            this.compile_build.Text = "switch to AlgoB";
            this.compile_build.UseVisualStyleBackColor = false;
            this.compile_build.Click += new System.EventHandler(this.compile_build_click);
            this.semiauto_sr.BackColor = System.Drawing.Color.LightCoral;
            this.semiauto_sr.CheckOnClick = true;
            this.semiauto_sr.FormattingEnabled = true;
            this.semiauto_sr.Items.AddRange(new object[] {
            "Lattice-based",
            "Arbitrary Semiring"});
            this.semiauto_sr.Location = new System.Drawing.Point(12, 325);
            this.semiauto_sr.Name = "semiauto_sr";
            this.semiauto_sr.Size = new System.Drawing.Size(138, 34);
            this.semiauto_sr.TabIndex = 21;
            this.semiauto_sr.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.semiauto_sr_ItemCheck);
            this.semiauto_sr.SelectedIndexChanged += new System.EventHandler(this.semiauto_sr_SelectedIndexChanged);
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 248);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Choose Template Options:";
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.current);
            this.panel1.Controls.Add(this.setName);
            this.panel1.Controls.Add(this.classname_box);
            this.panel1.Controls.Add(this.fullauto_sr);
            this.panel1.Controls.Add(this.delete_sr);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.reset);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.semiauto_sr);
            this.panel1.Controls.Add(this.compile_build);
            this.panel1.Controls.Add(this.code_generation);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(19, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(163, 480);
            this.panel1.TabIndex = 22;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 26);
            this.label5.TabIndex = 37;
            this.label5.Text = "Select a classname or set a\r\nnew one.";
            this.current.Enabled = false;
            this.current.Location = new System.Drawing.Point(12, 35);
            this.current.Name = "current";
            this.current.Size = new System.Drawing.Size(138, 20);
            this.current.TabIndex = 36;
            this.setName.Location = new System.Drawing.Point(37, 124);
            this.setName.Name = "setName";
            this.setName.Size = new System.Drawing.Size(89, 23);
            this.setName.TabIndex = 30;
            this.setName.Text = "set new name";
            this.setName.UseVisualStyleBackColor = true;
            this.setName.Click += new System.EventHandler(this.setName_Click);
            this.classname_box.FormattingEnabled = true;
            this.classname_box.Location = new System.Drawing.Point(13, 97);
            this.classname_box.Name = "classname_box";
            this.classname_box.Size = new System.Drawing.Size(138, 21);
            this.classname_box.TabIndex = 29;
            this.classname_box.SelectedIndexChanged += new System.EventHandler(this.classname_box_SelectedIndexChanged);
            this.fullauto_sr.CheckOnClick = true;
            this.fullauto_sr.FormattingEnabled = true;
            this.fullauto_sr.Items.AddRange(new object[] {
            "Direct Product",
            "Field-OfFraction",
            "Field-Extension"});
            this.fullauto_sr.Location = new System.Drawing.Point(12, 267);
            this.fullauto_sr.Name = "fullauto_sr";
            this.fullauto_sr.Size = new System.Drawing.Size(138, 49);
            this.fullauto_sr.TabIndex = 28;
            this.fullauto_sr.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.semiauto_sr_ItemCheck);
            this.fullauto_sr.SelectedIndexChanged += new System.EventHandler(this.fullauto_sr_SelectedIndexChanged);
            this.delete_sr.Location = new System.Drawing.Point(49, 208);
            this.delete_sr.Name = "delete_sr";
            this.delete_sr.Size = new System.Drawing.Size(71, 23);
            this.delete_sr.TabIndex = 27;
            this.delete_sr.Text = "Delete";
            this.delete_sr.UseVisualStyleBackColor = true;
            this.delete_sr.Click += new System.EventHandler(this.deletesr_Click);
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 181);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(139, 21);
            this.comboBox1.TabIndex = 25;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "Remove generated semiring:";
            this.reset.Location = new System.Drawing.Point(17, 374);
            this.reset.Name = "reset";
            this.reset.Size = new System.Drawing.Size(117, 23);
            this.reset.TabIndex = 23;
            this.reset.Text = "Reset";
            this.reset.UseVisualStyleBackColor = true;
            this.reset.Click += new System.EventHandler(this.reset_Click);
            this.help.Location = new System.Drawing.Point(192, 5);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(64, 23);
            this.help.TabIndex = 28;
            this.help.Text = "Help";
            this.help.UseVisualStyleBackColor = true;
            this.help.Click += new System.EventHandler(this.help_Click);
            this.helppanel.Location = new System.Drawing.Point(0, 0);
            this.helppanel.Name = "helppanel";
            this.helppanel.Size = new System.Drawing.Size(200, 100);
            this.helppanel.TabIndex = 0;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(812, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(296, 20);
            this.textBox1.TabIndex = 31;
            this.addUsercode.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.addUsercode.Location = new System.Drawing.Point(919, 69);
            this.addUsercode.Name = "addUsercode";
            this.addUsercode.Size = new System.Drawing.Size(106, 23);
            this.addUsercode.TabIndex = 33;
            this.addUsercode.Text = "add implementation ";
            this.addUsercode.UseVisualStyleBackColor = false;
            this.addUsercode.Click += new System.EventHandler(this.addUsercode_Click);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(743, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 34;
            this.label6.Text = "Function:";
            this.cancel.Location = new System.Drawing.Point(1034, 69);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 35;
            this.cancel.Text = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1120, 600);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.addUsercode);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.sourceBox);
            this.Controls.Add(this.help);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "Form1";
            this.Text = "Semiring Generator";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.RichTextBox sourceBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button code_generation;
        private System.Windows.Forms.Button compile_build;
        private System.Windows.Forms.CheckedListBox semiauto_sr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button reset;
        private System.Windows.Forms.Button help;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel helppanel;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button delete_sr;
        private System.Windows.Forms.CheckedListBox fullauto_sr;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button addUsercode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.ComboBox classname_box;
        private System.Windows.Forms.Button setName;
        private System.Windows.Forms.TextBox current;
        private System.Windows.Forms.Label label5;
    }
}
