/*
 * A user control that puts a diagram above a two-row grid of layout settings. The constructor
 * builds the controls, fills the settings with defaults and draws a sample graph. The button
 * handler reads those settings and runs a series-parallel layout on the diagram, grouped into one
 * task-manager action. Selection changes in the diagram are passed to the host form, so Form must
 * hold a Mainform before the user selects anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Norritia.Flow;
using Norritia.Flow.Layout;

namespace demo
{
	/// <summary>
	/// Description résumée de SeriesParallelPanel.
	/// </summary>
	public class SeriesParallelPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		
		private Norritia.Flow.AddFlow addflow;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxXMargin;
		private System.Windows.Forms.TextBox textBoxYMargin;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxVertexWidth;
		private System.Windows.Forms.TextBox textBoxVertexHeight;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxOrientation;
		private System.Windows.Forms.ComboBox comboBoxDrawingStyle;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxLayerDistance;
		private System.Windows.Forms.TextBox textBoxVertexDistance;
		private System.Windows.Forms.Button buttonLayout;
		
		public SeriesParallelPanel()
		{
			//
			// required for Windows Form Designer support
			//
			
			InitializeComponent();
			// Fills the parent so the split container inside can use the whole area.
			Dock = DockStyle.Fill;

			// These defaults are only text; they are parsed again on each click of the layout
			// button.
			textBoxXMargin.Text     = "20";
			textBoxYMargin.Text     = "20";
			textBoxVertexWidth.Text = "30";
			textBoxVertexHeight.Text = "30";

			textBoxLayerDistance.Text = "80";
			textBoxVertexDistance.Text = "80";

			// Index 0 selects "North" and "Bus Orthogonal Drawing". The index is later cast
			// straight to the layout enums, so the order of the list items decides which enum
			// value each entry stands for.
			comboBoxOrientation.SelectedIndex = 0;
			comboBoxDrawingStyle.SelectedIndex = 0;

			// Must come after InitializeComponent, which creates addflow.
			CreateDiagram(addflow);
		}

		public AddFlow AddFlow
		{
			get
			{
				return addflow;
			}
		}

		/// <summary>
		/// Read by addflow_SelectionChange through an "as Mainform" cast. A null Form or a form of
		/// another type gives a null reference there.
		/// </summary>
		public Form Form
		{
			set;
			get;
		}

    #region STUFF USED FOR THIS DEMO ONLY

    private void CreateDiagram(AddFlow addflow)
    {
      addflow.Dock = DockStyle.Fill;
      addflow.AutoScroll = true;
      addflow.BackColor = SystemColors.Window;
      addflow.PageUnit = GraphicsUnit.Point;

      addflow.GridDraw = true;
      addflow.GridSnap = true;
      addflow.GridStyle = GridStyle.Cross;
      addflow.GridColor = Color.Silver;
      addflow.GridSize = new Size(20, 20);
      addflow.PinDrawColor = Color.Blue;
      addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

      addflow.NodeModel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
      addflow.NodeModel.FillColor = Color.Orange;
      addflow.NodeModel.GradientColor = Color.White;
      addflow.NodeModel.ShapeFamily = ShapeFamily.Rectangle;

      // The index used in the links below is each node's position among the Node items of
      // addflow.Items, counted from 0 in the order of these calls.
      AddNode(addflow, 140, 340, 30, 30);
      AddNode(addflow, 350, 320, 30, 30);
      AddNode(addflow, 180, 220, 30, 30);
      AddNode(addflow,  90, 200, 30, 30);
      AddNode(addflow,  20, 200, 30, 30);
			AddNode(addflow, 380, 180, 30, 30);
			AddNode(addflow, 140, 160, 30, 30);
			AddNode(addflow, 230, 120, 30, 30);
			AddNode(addflow, 140, 100, 30, 30);
			AddNode(addflow,  50,  40, 30, 30);
			AddNode(addflow, 160,  20, 30, 30);

			// Taken once, after all eleven nodes exist, so that n[0] to n[10] are fixed for the
			// links below.
			Node[] n = addflow.Items.OfType<Node>().ToArray();

			// Node 10 is the only node that is never a target, and node 0 is the only one that is
			// never an origin. This gives five chains from 10 to 0 in parallel: 10-7-1-0,
			// 10-9-3-0, 10-8-6-2-0, 10-5-0 and 10-4-0, a series-parallel graph.
			AddLink(addflow, n[10], n[7]);
			AddLink(addflow, n[ 7], n[1]);
			AddLink(addflow, n[ 1], n[0]);
			AddLink(addflow, n[10], n[9]);
			AddLink(addflow, n[10], n[8]);
			AddLink(addflow, n[ 2], n[0]);
			AddLink(addflow, n[ 8], n[6]);
			AddLink(addflow, n[ 6], n[2]);
			AddLink(addflow, n[10], n[5]);
			AddLink(addflow, n[ 9], n[3]);
			AddLink(addflow, n[ 3], n[0]);
			AddLink(addflow, n[ 5], n[0]);
			AddLink(addflow, n[10], n[4]);
			AddLink(addflow, n[ 4], n[0]);
		}

    private Node AddNode(AddFlow addflow, float left, float top, float width, float height)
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

    /// <summary>
    /// Passes the AddFlow that raised the event on to the host form.
    /// </summary>
    private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
    {
      (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
    } 
    #endregion

    private void buttonLayout_Click(object sender, EventArgs e)
		{
			// EndAction sits after the catch, so the action is closed whether or not the parsing
			// or the layout throws.
			addflow.TaskManager.BeginAction(1002);
			try
			{
				// float.Parse follows the current culture's decimal separator. Bad text throws here
				// and is shown by the catch below.
				float xMargin = float.Parse(textBoxXMargin.Text);
				float yMargin = float.Parse(textBoxYMargin.Text);

				float guaranteedVertexDistance = float.Parse(textBoxVertexDistance.Text);
				float layerDistance      = float.Parse(textBoxLayerDistance.Text);

				float width  = float.Parse(textBoxVertexWidth.Text);
				float height = float.Parse(textBoxVertexHeight.Text);

				// The list order North, East, South, West maps to enum values 0 to 3.
				Norritia.Flow.Layout.Orientation spo = (Norritia.Flow.Layout.Orientation)comboBoxOrientation.SelectedIndex;
				Norritia.Flow.Layout.SPDrawingStyle drawingStyle = (Norritia.Flow.Layout.SPDrawingStyle)comboBoxDrawingStyle.SelectedIndex;

				// The vertex width and height are passed as the node size, and the x and y margins
				// as the last SizeF.
				LayoutFlow.SeriesParallelLayout(addflow,
				                                drawingStyle,
				                                spo,
				                                layerDistance,
				                                guaranteedVertexDistance,
				                                new SizeF(width,  height),
				                                new SizeF(xMargin, yMargin));
			}
			catch (Exception exception)
			{
				// Only the message is shown. Execution then continues to EndAction below.
				MessageBox.Show(exception.Message);
			}
			addflow.TaskManager.EndAction();
		}
		

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call. In that case components, when
			// set, is released before the base class runs its own cleanup.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				} 
			} 
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addflow = new Norritia.Flow.AddFlow();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonLayout = new System.Windows.Forms.Button();
			this.textBoxLayerDistance = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxXMargin = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxVertexWidth = new System.Windows.Forms.TextBox();
			this.textBoxVertexHeight = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxYMargin = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBoxDrawingStyle = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxVertexDistance = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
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
			this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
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
			this.addflow.Size = new System.Drawing.Size(724, 302);
			this.addflow.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 9;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 152F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
			this.tableLayoutPanel1.Controls.Add(this.buttonLayout, 8, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxLayerDistance, 7, 0);
			this.tableLayoutPanel1.Controls.Add(this.label7, 6, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxOrientation, 5, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxXMargin, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxVertexWidth, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.textBoxVertexHeight, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.label5, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.label4, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxYMargin, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label6, 4, 1);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxDrawingStyle, 5, 1);
			this.tableLayoutPanel1.Controls.Add(this.label8, 6, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxVertexDistance, 7, 1);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(747, 60);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// buttonLayout
			// 
			this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonLayout.Location = new System.Drawing.Point(608, 3);
			this.buttonLayout.Name = "buttonLayout";
			this.buttonLayout.Size = new System.Drawing.Size(136, 24);
			this.buttonLayout.TabIndex = 22;
			this.buttonLayout.Text = "Series parallel Layout";
			this.buttonLayout.UseVisualStyleBackColor = true;
			this.buttonLayout.Click += new System.EventHandler(this.buttonLayout_Click);
			// 
			// textBoxLayerDistance
			// 
			this.textBoxLayerDistance.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxLayerDistance.Location = new System.Drawing.Point(554, 5);
			this.textBoxLayerDistance.Name = "textBoxLayerDistance";
			this.textBoxLayerDistance.Size = new System.Drawing.Size(44, 20);
			this.textBoxLayerDistance.TabIndex = 20;
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(463, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(78, 13);
			this.label7.TabIndex = 18;
			this.label7.Text = "Layer Distance";
			// 
			// comboBoxOrientation
			// 
			this.comboBoxOrientation.FormattingEnabled = true;
			this.comboBoxOrientation.Items.AddRange(new object[] {
            "North",
            "East",
            "South",
            "West"});
			this.comboBoxOrientation.Location = new System.Drawing.Point(309, 3);
			this.comboBoxOrientation.Name = "comboBoxOrientation";
			this.comboBoxOrientation.Size = new System.Drawing.Size(89, 21);
			this.comboBoxOrientation.TabIndex = 16;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "xMargin";
			// 
			// textBoxXMargin
			// 
			this.textBoxXMargin.Location = new System.Drawing.Point(53, 3);
			this.textBoxXMargin.Name = "textBoxXMargin";
			this.textBoxXMargin.Size = new System.Drawing.Size(44, 20);
			this.textBoxXMargin.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(107, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Vertex width";
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "yMargin";
			// 
			// textBoxVertexWidth
			// 
			this.textBoxVertexWidth.Location = new System.Drawing.Point(183, 3);
			this.textBoxVertexWidth.Name = "textBoxVertexWidth";
			this.textBoxVertexWidth.Size = new System.Drawing.Size(44, 20);
			this.textBoxVertexWidth.TabIndex = 12;
			// 
			// textBoxVertexHeight
			// 
			this.textBoxVertexHeight.Location = new System.Drawing.Point(183, 33);
			this.textBoxVertexHeight.Name = "textBoxVertexHeight";
			this.textBoxVertexHeight.Size = new System.Drawing.Size(44, 20);
			this.textBoxVertexHeight.TabIndex = 13;
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(239, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 14;
			this.label5.Text = "Orientation";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(105, 38);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(69, 13);
			this.label4.TabIndex = 11;
			this.label4.Text = "Vertex height";
			// 
			// textBoxYMargin
			// 
			this.textBoxYMargin.Location = new System.Drawing.Point(53, 33);
			this.textBoxYMargin.Name = "textBoxYMargin";
			this.textBoxYMargin.Size = new System.Drawing.Size(44, 20);
			this.textBoxYMargin.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(233, 38);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(70, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Drawing style";
			// 
			// comboBoxDrawingStyle
			// 
			this.comboBoxDrawingStyle.FormattingEnabled = true;
			this.comboBoxDrawingStyle.Items.AddRange(new object[] {
            "Bus Orthogonal Drawing",
            "Straight line",
            "Visibility drawing"});
			this.comboBoxDrawingStyle.Location = new System.Drawing.Point(309, 33);
			this.comboBoxDrawingStyle.Name = "comboBoxDrawingStyle";
			this.comboBoxDrawingStyle.Size = new System.Drawing.Size(146, 21);
			this.comboBoxDrawingStyle.TabIndex = 17;
			// 
			// label8
			// 
			this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(461, 38);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(82, 13);
			this.label8.TabIndex = 19;
			this.label8.Text = "Vertex Distance";
			// 
			// textBoxVertexDistance
			// 
			this.textBoxVertexDistance.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.textBoxVertexDistance.Location = new System.Drawing.Point(554, 35);
			this.textBoxVertexDistance.Name = "textBoxVertexDistance";
			this.textBoxVertexDistance.Size = new System.Drawing.Size(44, 20);
			this.textBoxVertexDistance.TabIndex = 21;
			// 
			// SeriesParallelPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "SeriesParallelPanel";
			this.Size = new System.Drawing.Size(800, 450);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
