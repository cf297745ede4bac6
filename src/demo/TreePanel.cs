/*
 * Shows a tree of 25 unlabeled nodes in an AddFlow control above a grid of layout settings. The
 * constructor builds the controls, fills the settings with defaults and then creates the diagram.
 * Clicking Tree Layout reads those settings, passes them to LayoutFlow.TreeLayout inside a
 * TaskManager action, and reports any parse or layout exception in a message box. Selection
 * changes are forwarded to the Mainform held in Form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;
namespace demo
{
	public class TreePanel : UserControl
	{
		private IContainer components;

		private SplitContainer splitContainer1;

		private TableLayoutPanel tableLayoutPanel;
		
		private Label label1;

		private AddFlow addflow;

		private Button buttonLayout;

		private Label label2;

		private Label label3;

		private Label label4;

		private Label label6;

		private TextBox textBoxLayerDistance;

		private TextBox textBoxXMargin;

		private TextBox textBoxYMargin;

		private ComboBox comboBoxOrientation;

		private TextBox textBoxVertexDistance;
				
		private Label label5;

		private ComboBox comboBoxDrawingStyle;

		public AddFlow AddFlow
		{
			get
			{
				return addflow;
			}
		}

		/// <summary>
		/// Must be set to a Mainform before selection changes fire, because the handler below casts
		/// it without a check.
		/// </summary>
		public Form Form
		{
			get;
			set;
		}
		
        public TreePanel()
        {                        
            InitializeComponent();

            Dock= DockStyle.Fill;

            textBoxXMargin.Text = "20";
            textBoxYMargin.Text = "20";
            textBoxLayerDistance.Text = "50";
            textBoxVertexDistance.Text = "50";
            // Index 0 picks North and Layered, and moves SelectedIndex off its default of -1 so
            // the enum casts in buttonLayout_Click get a listed value.
            comboBoxOrientation.SelectedIndex = 0;
            comboBoxDrawingStyle.SelectedIndex = 0;
            CreateDiagram(addflow);
        }

		private void CreateDiagram(AddFlow addflow)
		{
			addflow.Dock= DockStyle.Fill;
			addflow.AutoScroll= true;
			addflow.BackColor= SystemColors.Window;
			addflow.PageUnit= GraphicsUnit.Point;
			addflow.GridDraw = true;
			addflow.GridSnap = true;
			addflow.GridStyle = GridStyle.Cross;
			addflow.GridColor = Color.Silver;
			addflow.GridSize = new Size(20, 20);
			addflow.PinDrawColor = Color.Blue;
			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);
			
			addflow.NodeModel.GradientMode= System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			addflow.NodeModel.FillColor = Color.White;
			addflow.NodeModel.GradientColor = Color.Blue;	
						
			AddNode(addflow, 322f, 297f, 30f, 30f);
			AddNode(addflow, 286f, 361f, 30f, 30f);
			AddNode(addflow, 196f, 356f, 30f, 30f);
			AddNode(addflow, 248f, 305f, 30f, 30f);
			AddNode(addflow, 127f, 341f, 30f, 30f);
			AddNode(addflow, 71f, 296f, 30f, 30f);
			AddNode(addflow, 122f, 290f, 30f, 30f);
			AddNode(addflow, 134f, 246f, 30f, 30f);
			AddNode(addflow, 231f, 269f, 30f, 30f);
			AddNode(addflow, 188f, 235f, 30f, 30f);
			AddNode(addflow, 329f, 248f, 30f, 30f);
			AddNode(addflow, 60f, 205f, 30f, 30f);
			AddNode(addflow, 119f, 183f, 30f, 30f);
			AddNode(addflow, 256f, 196f, 30f, 30f);
			AddNode(addflow, 353f, 165f, 30f, 30f);
			AddNode(addflow, 307f, 151f, 30f, 30f);
			AddNode(addflow, 263f, 152f, 30f, 30f);
			AddNode(addflow, 196f, 156f, 30f, 30f);
			AddNode(addflow, 152f, 130f, 30f, 30f);
			AddNode(addflow, 112f, 112f, 30f, 30f);
			AddNode(addflow, 63f, 108f, 30f, 30f);
			AddNode(addflow, 220f, 79f, 30f, 30f);
			AddNode(addflow, 165f, 40f, 30f, 30f);
			AddNode(addflow, 108f, 63f, 30f, 30f);
			AddNode(addflow, 263f, 97f, 30f, 30f);

			// a[13] is the only node with no incoming link and each of the other 24 has exactly
			// one, so the 24 links form a tree rooted at a[13]; indices assume Items keeps the
			// order of the AddNode calls.
			Node[] a= addflow.Items.OfType<Node>().ToArray();
			AddLink(addflow, a[6], a[5]);
			AddLink(addflow, a[6], a[4]);
			AddLink(addflow, a[7], a[12]);
			AddLink(addflow, a[7], a[6]);
			AddLink(addflow, a[9], a[7]);
			AddLink(addflow, a[19], a[22]);
			AddLink(addflow, a[19], a[23]);
			AddLink(addflow, a[19], a[20]);
			AddLink(addflow, a[19], a[11]);
			AddLink(addflow, a[9], a[8]);
			AddLink(addflow, a[8], a[3]);
			AddLink(addflow, a[3], a[2]);
			AddLink(addflow, a[3], a[1]);
			AddLink(addflow, a[3], a[0]);
			AddLink(addflow, a[13], a[17]);
			AddLink(addflow, a[13], a[9]);
			AddLink(addflow, a[17], a[16]);
			AddLink(addflow, a[17], a[18]);
			AddLink(addflow, a[18], a[21]);
			AddLink(addflow, a[18], a[19]);
			AddLink(addflow, a[15], a[14]);
			AddLink(addflow, a[15], a[10]);
			AddLink(addflow, a[16], a[15]);
			AddLink(addflow, a[16], a[24]);
		}
		
		/// <summary>
		/// Creates a node with no text at the given bounds and adds it to addflow.
		/// </summary>
		private Node AddNode(AddFlow addflow, float left, float top, float width,float height)
		{
            Node node = new Node(left, top, width, height, null, addflow);
			addflow.AddNode(node);
            return node;
		}
		
		private Link AddLink(AddFlow addflow, Node org, Node dst)
		{
            Link link = new Link(org, dst, null, addflow);
            addflow.AddLink(link);
            return link;				
		}
		
		private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(this.Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

        private void buttonLayout_Click(object sender, EventArgs e)
        {
            // The catch does not rethrow, so EndAction is reached even when the parsing or the
            // layout fails.
            addflow.TaskManager.BeginAction(1002);
            try
            {
                // Parsing sits inside the try, so bad text reaches the message box as the layout's
                // exceptions do.
                float xMargin = float.Parse(textBoxXMargin.Text);
                float yMargin = float.Parse(textBoxYMargin.Text);
                float vertexDistance = float.Parse(textBoxVertexDistance.Text);
                float layerDistance = float.Parse(textBoxLayerDistance.Text);
                // The cast maps list position straight to enum value, so the Items order North,
                // East, South, West must match Orientation's declared order; picking South gives
                // value 2.
                Norritia.Flow.Layout.Orientation orientation = (Norritia.Flow.Layout.Orientation)comboBoxOrientation.SelectedIndex;
                // Likewise Layered becomes 0 and Radial becomes 1.
                TreeDrawingStyle drawingStyle = (TreeDrawingStyle)comboBoxDrawingStyle.SelectedIndex;

                // Note the argument order: layer distance comes before vertex distance, and the
                // margins travel as one SizeF of x and y.
                LayoutFlow.TreeLayout(addflow, layerDistance, vertexDistance, drawingStyle, orientation, new SizeF(xMargin, yMargin));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            addflow.TaskManager.EndAction();
        }
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
			
		/// <summary>
		/// The seven absolute column widths sum to 60+50+90+50+90+90+137 = 567 and the two 30-pixel
		/// rows to 60, matching the table's 567 by 60 size; controls are placed by (column, row).
		/// </summary>
		private void InitializeComponent()
		{
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.addflow = new Norritia.Flow.AddFlow();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxLayerDistance = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonLayout = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxXMargin = new System.Windows.Forms.TextBox();
            this.textBoxYMargin = new System.Windows.Forms.TextBox();
            this.textBoxVertexDistance = new System.Windows.Forms.TextBox();
            this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxDrawingStyle = new System.Windows.Forms.ComboBox();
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
            this.addflow.Location = new System.Drawing.Point(0, 0);
            this.addflow.Name = "addflow";
            this.addflow.PinColor1 = System.Drawing.Color.White;
            this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
            this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
            this.addflow.Size = new System.Drawing.Size(677, 272);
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
            this.tableLayoutPanel.Controls.Add(this.textBoxLayerDistance, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonLayout, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.label6, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxXMargin, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxYMargin, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.textBoxVertexDistance, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxOrientation, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.label5, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.comboBoxDrawingStyle, 5, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(567, 60);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // textBoxLayerDistance
            // 
            this.textBoxLayerDistance.Location = new System.Drawing.Point(203, 3);
            this.textBoxLayerDistance.Name = "textBoxLayerDistance";
            this.textBoxLayerDistance.Size = new System.Drawing.Size(44, 20);
            this.textBoxLayerDistance.TabIndex = 9;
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
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(116, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Layer Distance";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(114, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Vertex Distance";
            // 
            // buttonLayout
            // 
            this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonLayout.Location = new System.Drawing.Point(433, 3);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(131, 24);
            this.buttonLayout.TabIndex = 1;
            this.buttonLayout.Text = "Tree Layout";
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
            // textBoxVertexDistance
            // 
            this.textBoxVertexDistance.Location = new System.Drawing.Point(203, 33);
            this.textBoxVertexDistance.Name = "textBoxVertexDistance";
            this.textBoxVertexDistance.Size = new System.Drawing.Size(44, 20);
            this.textBoxVertexDistance.TabIndex = 10;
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
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(259, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Drawing Style";
            // 
            // comboBoxDrawingStyle
            // 
            this.comboBoxDrawingStyle.FormattingEnabled = true;
            this.comboBoxDrawingStyle.Items.AddRange(new object[] {
            "Layered",
            "Radial"});
            this.comboBoxDrawingStyle.Location = new System.Drawing.Point(343, 33);
            this.comboBoxDrawingStyle.Name = "comboBoxDrawingStyle";
            this.comboBoxDrawingStyle.Size = new System.Drawing.Size(84, 21);
            this.comboBoxDrawingStyle.TabIndex = 14;
            // 
            // TreePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TreePanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
