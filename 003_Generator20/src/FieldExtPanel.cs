/*
 * A Windows Forms panel that collects a positive integer whose square root must be irrational, for
 * a degree-2 field extension of Q. The text box's change handler parses each edit into sqrtValue
 * and resets it to 0 for bad input. That includes negative numbers, non-numeric text, zero and
 * perfect squares. checkallRequirements reports the panel ready only while sqrtValue is nonzero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Generator_2._0
{
    class FieldExtPanel : ArbitrarySRPanel, IView1
    {
        protected Panel panelMain;
        /// <summary>
        /// 0 means no valid value has been accepted yet.
        /// </summary>
        public int sqrtValue = 0;
        
        
        public virtual event ViewHandler1<IView1> saveData1;

        protected Panel panelsqrt;
        protected TextBox textboxsqrt;
        protected Label label1;
        protected Label labelsqrt1;
        protected Label labelsqrt2;
        protected Label labelsqrt3;

        protected IController1 controller;

        public void setController(IController1 cont)
        {
            this.controller = cont;
        }

        public FieldExtPanel()
        {
        }

        public FieldExtPanel(RichTextBox sourceBox, string name, TextBox info) : base(name, sourceBox, info)
        {
            InitializeComponent();
            // Fills the box only for a nonzero sqrtValue, so a fresh panel starts empty.
            updateView();
        }

        private void updateView()
        {
            if(sqrtValue != 0)
            {
                this.textboxsqrt.Text = sqrtValue.ToString();
            }
        }

        protected void InitializeComponent()
        {
            this.panelMain = new Panel();
            panelMain.SuspendLayout();
            this.SuspendLayout();

            //
            //label1
            //
            this.label1 = new Label();
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "1. Fieldextension of Q:";

            //
            //label2
            //
            this.labelsqrt3 = new Label();
            this.labelsqrt3.AutoSize = true;
            this.labelsqrt3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.labelsqrt3.Location = new System.Drawing.Point(8, 58);
            this.labelsqrt3.Name = "label2";
            this.labelsqrt3.Size = new System.Drawing.Size(156, 13);
            this.labelsqrt3.TabIndex = 1;
            this.labelsqrt3.Text = "Define irrational number,  sqrt of";

            //
            //label3
            //
            this.labelsqrt2 = new Label();
            this.labelsqrt2.AutoSize = true;
            this.labelsqrt2.Location = new System.Drawing.Point(7, 29);
            this.labelsqrt2.Name = "label3";
            this.labelsqrt2.Size = new System.Drawing.Size(216, 13);
            this.labelsqrt2.TabIndex = 0;
            this.labelsqrt2.Text = "Complete automatic generation for degree 2.";

            //
            //textBox1
            //
            this.textboxsqrt = new TextBox();
            this.textboxsqrt.Location = new System.Drawing.Point(170, 55);
            this.textboxsqrt.Name = "textBox1";
            this.textboxsqrt.Size = new System.Drawing.Size(53, 20);
            this.textboxsqrt.TabIndex = 2;
            this.textboxsqrt.TextChanged += new System.EventHandler(this.textboxsqrt_TextChanged);
            

            //
            //label4
            //
            this.labelsqrt1 = new Label();
            this.labelsqrt1.AutoSize = true;
            this.labelsqrt1.Location = new System.Drawing.Point(8, 74);
            this.labelsqrt1.Name = "label4";
            this.labelsqrt1.Size = new System.Drawing.Size(78, 13);
            this.labelsqrt1.TabIndex = 3;
            this.labelsqrt1.Text = "(positiv integer)";


            //
            //panel2
            //
            this.panelsqrt = new Panel();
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

            this.Controls.Add(this.panelsqrt);
            this.Name = "Field";
            panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override bool checkallRequirements()
        {
            if(this.sqrtValue == 0)
            {
                return false;
            }
            return true;
        }

        private void textboxsqrt_TextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(((TextBox)sender).Text))
            {
                try
                {
                    // Non-numeric or out-of-range text makes Convert.ToInt32 throw, which the
                    // catch handles.
                    this.sqrtValue = Convert.ToInt32(((TextBox)sender).Text);

                    if (sqrtValue < 0)
                    {
                        // Clearing Text raises TextChanged again with empty text, whose else
                        // branch also leaves 0.
                        sqrtValue = 0;
                        ((TextBox)sender).Text = null;
                        MessageBox.Show("Only positive integers are allowed!", "Info", MessageBoxButtons.OK);
                        return;
                    }

                    double res = Math.Sqrt((double)sqrtValue);

                    // A whole-number root means a perfect square: 9 gives 3.0 and is rejected, 8
                    // gives about 2.83 and is kept. An entry of 0 also lands here.
                    if (res % 1 == 0)
                    {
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
            else
            {
                sqrtValue = 0;
            }
        }
 
    }
}
