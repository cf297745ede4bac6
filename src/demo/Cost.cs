using System;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    /// <summary>
    /// Dialog that edits the cost of a link. The cost is kept in the link's Text as a whole
    /// number, so the diagram shows it on the link; OK writes it there, Cancel leaves the link
    /// alone.
    /// </summary>
    public class Cost : Form
    {
        private Label labelCost;
        private NumericUpDown numericCost;
        private Button buttonOK;
        private Button buttonCancel;
        private Link link;

        /// <summary>
        /// Creates the dialog
        /// </summary>
        public Cost()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the link whose cost is edited. A text that is not a whole number of 0 or more
        /// shows as 0.
        /// </summary>
        public Link Link
        {
            set
            {
                link = value;
                int cost;
                if (!int.TryParse(link.Text, out cost) || cost < 0)
                {
                    cost = 0;
                }
                numericCost.Value = Math.Min(cost, (int)numericCost.Maximum);
            }
        }

        /// <summary>
        /// Writes the cost into the link's text; the button's DialogResult then closes the dialog.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (link != null)
            {
                link.Text = ((int)numericCost.Value).ToString();
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCost = new System.Windows.Forms.Label();
            this.numericCost = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericCost)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCost
            // 
            this.labelCost.AutoSize = true;
            this.labelCost.Location = new System.Drawing.Point(12, 16);
            this.labelCost.Name = "labelCost";
            this.labelCost.Size = new System.Drawing.Size(58, 13);
            this.labelCost.TabIndex = 0;
            this.labelCost.Text = "Link cost :";
            // 
            // numericCost
            // 
            this.numericCost.Location = new System.Drawing.Point(80, 13);
            this.numericCost.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericCost.Name = "numericCost";
            this.numericCost.Size = new System.Drawing.Size(80, 20);
            this.numericCost.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(12, 48);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(70, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(90, 48);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(70, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // Cost
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(174, 84);
            this.Controls.Add(this.labelCost);
            this.Controls.Add(this.numericCost);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Cost";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cost";
            ((System.ComponentModel.ISupportInitialize)(this.numericCost)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
