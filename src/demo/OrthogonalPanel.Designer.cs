namespace demo
{
    partial class OrthogonalPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrthogonalPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.addflow = new Norritia.Flow.AddFlow();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxNodeSizeRatio = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxYGrid = new System.Windows.Forms.TextBox();
            this.textBoxXGrid = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonLayout = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxXMargin = new System.Windows.Forms.TextBox();
            this.textBoxYMargin = new System.Windows.Forms.TextBox();
            this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.addflow);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel);
            this.splitContainer1.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 0;
            // 
            // addflow
            // 
            this.addflow.LinkSelectionAreaWidth = ((float)(6F));
            this.addflow.Location = new System.Drawing.Point(0, 0);
            this.addflow.Name = "addflow";
            this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.Thickness = ((float)(1F));
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
            this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
            this.addflow.RemovePointDistance = ((float)(6F));
            this.addflow.Size = new System.Drawing.Size(567, 224);
            this.addflow.TabIndex = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
            this.tableLayoutPanel.Controls.Add(this.textBoxNodeSizeRatio, 5, 1);
            this.tableLayoutPanel.Controls.Add(this.label5, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxYGrid, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxXGrid, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonLayout, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.label6, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxXMargin, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxYMargin, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxOrientation, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(567, 60);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // textBoxNodeSizeRatio
            // 
            this.textBoxNodeSizeRatio.Location = new System.Drawing.Point(343, 33);
            this.textBoxNodeSizeRatio.Name = "textBoxNodeSizeRatio";
            this.textBoxNodeSizeRatio.Size = new System.Drawing.Size(44, 20);
            this.textBoxNodeSizeRatio.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(256, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Node size ratio";
            // 
            // textBoxYGrid
            // 
            this.textBoxYGrid.Location = new System.Drawing.Point(203, 33);
            this.textBoxYGrid.Name = "textBoxYGrid";
            this.textBoxYGrid.Size = new System.Drawing.Size(44, 20);
            this.textBoxYGrid.TabIndex = 16;
            // 
            // textBoxXGrid
            // 
            this.textBoxXGrid.Location = new System.Drawing.Point(203, 3);
            this.textBoxXGrid.Name = "textBoxXGrid";
            this.textBoxXGrid.Size = new System.Drawing.Size(44, 20);
            this.textBoxXGrid.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "xMargin";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "yMargin";
            // 
            // buttonLayout
            // 
            this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonLayout.Location = new System.Drawing.Point(433, 3);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(131, 24);
            this.buttonLayout.TabIndex = 1;
            this.buttonLayout.Text = "Orthogonal Layout";
            this.buttonLayout.UseVisualStyleBackColor = true;
            this.buttonLayout.Click += new System.EventHandler(this.buttonLayout_Click);
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(266, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Orientation";
            // 
            // textBoxXMargin
            // 
            this.textBoxXMargin.Location = new System.Drawing.Point(63, 3);
            this.textBoxXMargin.Name = "textBoxXMargin";
            this.textBoxXMargin.Size = new System.Drawing.Size(44, 20);
            this.textBoxXMargin.TabIndex = 7;
            // 
            // textBoxYMargin
            // 
            this.textBoxYMargin.Location = new System.Drawing.Point(63, 33);
            this.textBoxYMargin.Name = "textBoxYMargin";
            this.textBoxYMargin.Size = new System.Drawing.Size(44, 20);
            this.textBoxYMargin.TabIndex = 8;
            // 
            // comboBoxOrientation
            // 
            this.comboBoxOrientation.FormattingEnabled = true;
            this.comboBoxOrientation.Items.AddRange(new object[] {
            "North",
            "East",
            "South",
            "West"});
            this.comboBoxOrientation.Location = new System.Drawing.Point(343, 3);
            this.comboBoxOrientation.Name = "comboBoxOrientation";
            this.comboBoxOrientation.Size = new System.Drawing.Size(84, 21);
            this.comboBoxOrientation.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(139, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "xGrid";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(139, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "yGrid";
            // 
            // OrthogonalPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "OrthogonalPanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private Norritia.Flow.AddFlow addflow;
        private System.Windows.Forms.Button buttonLayout;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxXMargin;
        private System.Windows.Forms.TextBox textBoxYMargin;
        private System.Windows.Forms.ComboBox comboBoxOrientation;
        private System.Windows.Forms.TextBox textBoxNodeSizeRatio;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxYGrid;
        private System.Windows.Forms.TextBox textBoxXGrid;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

    }
}
