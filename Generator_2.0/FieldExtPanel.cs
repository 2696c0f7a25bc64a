/*
 * Collects one positive integer whose square root is adjoined to Q, through a text box whose Enter
 * key is handled by textboxsqrt_KeyDown. That handler parses the text and keeps the value only if
 * it is a positive non-square. Negative, non-numeric and perfect-square input all reset sqrtValue
 * to 0. checkallRequirements then reports the panel as complete exactly when sqrtValue is
 * non-zero.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Generator_2._0
{
    /// <summary>
    /// Panel for a degree-2 extension of Q. It holds the integer under the square root in
    /// sqrtValue.
    /// </summary>
    class FieldExtPanel : ArbitrarySRPanel, IView1
    {
        protected Panel panelMain;
        protected Panel panelsqrt;
        protected TextBox textboxsqrt;
        protected Label label1;
        protected Label labelsqrt1;
        protected Label labelsqrt2;
        protected Label labelsqrt3;

        protected IController1 controller;
        public event ViewHandler1<IView1> saveData1;
        public void setController(IController1 cont) { controller = cont; }

        public FieldExtPanel() { }

        /// <summary>
        /// The key handler leaves this non-zero only for a positive non-square such as 2, 3 or 10.
        /// Every rejection path writes 0 back, so 1, 4 and -7 all end as 0.
        /// </summary>
        public int sqrtValue = 0;

        public FieldExtPanel(RichTextBox sourceBox, string name, TextBox info)
            : base(name, sourceBox, info)
        {
            // InitializeComponent must run first because updateView writes to textboxsqrt, which
            // is only created there.
            InitializeComponent();
            updateView();
        }

        private void updateView()
        {
            // 0 means no value has been accepted yet, so the box stays empty rather than showing
            // "0".
            if(sqrtValue != 0)
                textboxsqrt.Text = sqrtValue.ToString();
        }

        /// <summary>
        /// Only panelsqrt is added to this control, and the five widgets sit inside it. The Enter
        /// handler is attached to textboxsqrt here, so no value can be accepted before this runs.
        /// </summary>
        protected void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();            this.label1 = new System.Windows.Forms.Label();
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "1. Fieldextension of Q:";            this.labelsqrt3 = new System.Windows.Forms.Label();
            this.labelsqrt3.AutoSize = true;
            this.labelsqrt3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));

            this.labelsqrt3.Location = new System.Drawing.Point(8, 58);
            this.labelsqrt3.Name = "label2";
            this.labelsqrt3.Size = new System.Drawing.Size(156, 13);
            this.labelsqrt3.TabIndex = 1;
            this.labelsqrt3.Text = "Define irrational number,  sqrt of";            this.labelsqrt2 = new System.Windows.Forms.Label();
            this.labelsqrt2.AutoSize = true;

            this.labelsqrt2.Location = new System.Drawing.Point(7, 29);
            this.labelsqrt2.Name = "label3";
            this.labelsqrt2.Size = new System.Drawing.Size(216, 13);
            this.labelsqrt2.TabIndex = 0;
            this.labelsqrt2.Text = "Complete automatic generation for degree 2."; 
            this.textboxsqrt = new System.Windows.Forms.TextBox();

            this.textboxsqrt.Location = new System.Drawing.Point(170, 55);
            this.textboxsqrt.Name = "textBox1";
            this.textboxsqrt.Size = new System.Drawing.Size(53, 20);
            this.textboxsqrt.TabIndex = 2;
            this.textboxsqrt.KeyDown += new KeyEventHandler(textboxsqrt_KeyDown);            
            this.labelsqrt1 = new System.Windows.Forms.Label();
            this.labelsqrt1.AutoSize = true;

            this.labelsqrt1.Location = new System.Drawing.Point(8, 74);
            this.labelsqrt1.Name = "label4";
            this.labelsqrt1.Size = new System.Drawing.Size(78, 13);
            this.labelsqrt1.TabIndex = 3;
            this.labelsqrt1.Text = "(positiv integer and press enter)";            

            this.panelsqrt = new System.Windows.Forms.Panel();
            this.panelsqrt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.panelsqrt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelsqrt.Controls.Add(this.label1);
            this.panelsqrt.Controls.Add(this.labelsqrt1);
            this.panelsqrt.Controls.Add(this.textboxsqrt);
            this.panelsqrt.Controls.Add(this.labelsqrt2);
            this.panelsqrt.Controls.Add(this.labelsqrt3);
            this.panelsqrt.Location = new System.Drawing.Point(5, 6);
            this.panelsqrt.Name = "panel2";
            this.panelsqrt.Size = new System.Drawing.Size(260, 102);
            this.panelsqrt.TabIndex = 3;
            // 
            // How to manage Controls
            // 
            this.Controls.Add(this.panelsqrt);
            this.Name = "Field";
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override bool checkallRequirements()
        {
            // 0 is the "unset" marker, so only an accepted non-square positive value passes.
            if (sqrtValue == 0)
                return false;
            return true;

        }

        //Action section

        private void textboxsqrt_KeyDown(object sender, KeyEventArgs e)
        {
            // The value is only taken when Enter is pressed, so typing without Enter leaves
            // sqrtValue unchanged.
            if (e.KeyCode == Keys.Return)
            {
                // Enter on an empty box does nothing, so sqrtValue keeps whatever it held before.
                if (!String.IsNullOrEmpty(((TextBox)sender).Text))
                {
                    try
                    {
                        // Non-numeric or out-of-range text throws and is handled by the catch
                        // below, which clears the box and the value.
                        sqrtValue = Convert.ToInt32(((TextBox)sender).Text);
                        // Zero gets through here and stays 0, which checkallRequirements reads as
                        // "not yet set".
                        if (sqrtValue < 0)
                        {
                            // The early return matters: falling through would take Math.Sqrt(0),
                            // find 0 % 1 == 0 and show the irrational-number message as a second
                            // box.
                            sqrtValue = 0;
                            ((TextBox)sender).Text = null;
                            MessageBox.Show("Only positive integers are allowed!", "Info", MessageBoxButtons.OK);
                            return;
                        }
                        // Math.Sqrt of a perfect square is exact in double for int range, so a
                        // zero remainder marks a square. For example, 9 gives 3.0 and is rejected,
                        // while 10 gives 3.162... and is kept.
                        double isInteger = Math.Sqrt(sqrtValue);
                        if (isInteger % 1 == 0)
                        {
                            // Unlike the negative and non-numeric branches, the typed text stays
                            // in the box here; only the value is reset.
                            MessageBox.Show("You need to define an irrational number!", "Info", MessageBoxButtons.OK);
                            sqrtValue = 0;
                        }
                    }
                    catch (Exception)
                    {
                        sqrtValue = 0;
                        ((TextBox)sender).Text = null;
                        MessageBox.Show("Only positive integers are allowed!", "Info", MessageBoxButtons.OK);
                    }
                }
            }
        }
    }
}
