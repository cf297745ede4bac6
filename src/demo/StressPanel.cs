/*
 * Hosts an AddFlow diagram canvas above a button strip and fills it on demand with a long chain of
 * randomly placed, linked nodes to load-test drawing. The constructor builds the designer layout,
 * then styles the canvas before any node exists. Go parses the node count and walks a random path
 * over a 10000 by 10000 area. Reset clears the canvas, and the zoom buttons fit the whole extent
 * or return to scale 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Description résumée de StressPanel.
	/// </summary>
	public class StressPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;
		private TableLayoutPanel tableLayoutPanel;
		private Button buttonReset;
		private Button buttonGo;
		private Label label2;
		private TextBox textBoxNodes;
		private Button buttonZoomAutofit;
		private Button buttonNoZoom;

		public StressPanel()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			Dock = DockStyle.Fill;
			label1.Text = "Clicking the Go button causes the creation of a large number of nodes at random position, each node being linked with the previous one. \r\nThe textbox at the right allows changing the number of nodes to create.";
			textBoxNodes.Text = "5000";
			// Runs after InitializeComponent so the addflow instance already exists, and sets the
			// canvas and its node and link models up before any node is added.
			CreateDiagram(addflow);
		}

		public AddFlow AddFlow
		{
			get { return addflow; }
		}

		/// <summary>
		/// Must hold the hosting Mainform before any selection change, because
		/// addflow_SelectionChange casts it to that type.
		/// </summary>
		public Form Form { get; set; }

		#region Méthodes utilitaire

		private void CreateDiagram(AddFlow addflow)
		{
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;
			addflow.PageUnit = GraphicsUnit.Point;
			addflow.CanShowJumps = false;

			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

			addflow.NodeModel.DrawColor = Color.Blue;
			addflow.NodeModel.FillColor = Color.LightBlue;
			addflow.NodeModel.GradientColor = Color.LightBlue;
			addflow.NodeModel.ShapeFamily = ShapeFamily.Rectangle;

			addflow.LinkModel.IsArrowDst = false;
			addflow.LinkModel.DrawColor = Color.Blue;

			addflow.IsQuadtree = false;
		}

		/// <summary>
		/// Creates maxnodes + 1 nodes: one start node, then one per loop pass, each linked from the
		/// previous node. One random sign moves x and y together by up to 999 units each. A step
		/// past an edge is reflected back by twice the step, and Math.Max catches a reflection that
		/// overshoots the other side, so coordinates stay within 0..area. Example: x = 100, sign -1
		/// and step 300 give -200, which is reflected to 400.
		/// </summary>
		private void CreateRandomDiagram(AddFlow addflow, int maxnodes, int xarea, int yarea, float nodesize)
		{
			addflow.BeginUpdate();

			var r = new Random();
			var nodecurrentx = (float)r.Next(0, xarea);
			var nodecurrenty = (float)r.Next(0, yarea);
			var nodewidth = nodesize;
			var nodeheight = nodesize;
			var currentnode = new Node(nodecurrentx, nodecurrenty, nodewidth, nodeheight, null, addflow);
			addflow.AddNode(currentnode);

			for (int i = 0; i < maxnodes; i++)
			{
				var signdigit = r.Next(0, 1000);
				var sign = signdigit < 500 ? 1 : -1;
				var xdiv = (float)r.Next(0, 1000);
				var ydiv = (float)r.Next(0, 1000);
				nodecurrentx += sign * xdiv;
				if (nodecurrentx < 0) nodecurrentx += 2 * xdiv;
				if (nodecurrentx > xarea) nodecurrentx -= 2 * xdiv;
				nodecurrenty += sign * ydiv;
				if (nodecurrenty < 0) nodecurrenty += 2 * ydiv;
				if (nodecurrenty > yarea) nodecurrenty -= 2 * ydiv;
				nodecurrentx = Math.Max(0, nodecurrentx);
				nodecurrenty = Math.Max(0, nodecurrenty);
				nodewidth = nodesize;
				nodeheight = nodesize;
				var node = new Node(nodecurrentx, nodecurrenty, nodewidth, nodeheight, null, addflow);
				addflow.AddNode(node);
				var link = new Link(currentnode, node, null, addflow);
				addflow.AddLink(link);
				currentnode = node;
			}
			// Closes the BeginUpdate bracket. The property returns the addflow field, the same
			// control that buttonGo passes in.
			AddFlow.EndUpdate();
		}
		#endregion

		private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		private void buttonGo_Click(object sender, EventArgs e)
		{
			// Non-numeric text throws FormatException, shown as a message.
			int n;
			// Values outside the int range raise OverflowException and take the same path.
			try
			{
				n = int.Parse(textBoxNodes.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			// A zero or negative count skips the loop and adds only the start node; every node is
			// 20 units square.
			CreateRandomDiagram(AddFlow, n, 10000, 10000, 20);
		}

		private void buttonReset_Click(object sender, EventArgs e)
		{
			// The wait cursor is shown only while Clear runs on a possibly large diagram.
			Cursor = Cursors.WaitCursor;
			addflow.Clear();
			Cursor = Cursors.Default;
		}

		private void buttonZoomAutofit_Click(object sender, EventArgs e)
		{
			// Zooms to the rectangle from the origin to the diagram extent, so the whole generated
			// area is visible at once.
			addflow.ZoomRectangle(new RectangleF(0, 0, addflow.Extent.Width, addflow.Extent.Height));
		}

		private void buttonNoZoom_Click(object sender, EventArgs e)
		{
			addflow.Zoom = 1.0f;
		}

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The disposing flag keeps the finalizer path from touching the managed components
			// container.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(StressPanel));
			splitContainer1 = new SplitContainer();
			label1 = new Label();
			tableLayoutPanel = new TableLayoutPanel();
			buttonNoZoom = new Button();
			buttonZoomAutofit = new Button();
			buttonReset = new Button();
			buttonGo = new Button();
			label2 = new Label();
			textBoxNodes = new TextBox();
			addflow = new AddFlow();
			((ISupportInitialize)(splitContainer1)).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			tableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Orientation = Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			splitContainer1.Panel1.Controls.Add(addflow);
			// 
			// splitContainer1.Panel2
			// 
			splitContainer1.Panel2.Controls.Add(label1);
			splitContainer1.Panel2.Controls.Add(tableLayoutPanel);
			splitContainer1.Size = new Size(800, 450);
			splitContainer1.SplitterDistance = 360;
			splitContainer1.TabIndex = 0;
			// 
			// label1
			// 
			label1.Location = new Point(3, 3);
			label1.Margin = new Padding(0);
			label1.Name = "label1";
			label1.Size = new Size(700, 28);
			label1.TabIndex = 1;
			label1.Text = "label1";
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 8;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
			tableLayoutPanel.Controls.Add(buttonNoZoom, 6, 1);
			tableLayoutPanel.Controls.Add(buttonZoomAutofit, 6, 0);
			tableLayoutPanel.Controls.Add(buttonReset, 1, 0);
			tableLayoutPanel.Controls.Add(buttonGo, 0, 0);
			tableLayoutPanel.Controls.Add(label2, 3, 0);
			tableLayoutPanel.Controls.Add(textBoxNodes, 4, 0);
			tableLayoutPanel.Location = new Point(3, 33);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 2;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanel.Size = new Size(794, 60);
			tableLayoutPanel.TabIndex = 0;
			// 
			// buttonNoZoom
			// 
			buttonNoZoom.Dock = DockStyle.Fill;
			buttonNoZoom.Location = new Point(663, 33);
			buttonNoZoom.Name = "buttonNoZoom";
			buttonNoZoom.Size = new Size(104, 24);
			buttonNoZoom.TabIndex = 12;
			buttonNoZoom.Text = "No zoom";
			buttonNoZoom.UseVisualStyleBackColor = true;
			buttonNoZoom.Click += new EventHandler(this.buttonNoZoom_Click);
			// 
			// buttonZoomAutofit
			// 
			buttonZoomAutofit.Dock = DockStyle.Fill;
			buttonZoomAutofit.Location = new Point(663, 3);
			buttonZoomAutofit.Name = "buttonZoomAutofit";
			buttonZoomAutofit.Size = new Size(104, 24);
			buttonZoomAutofit.TabIndex = 11;
			buttonZoomAutofit.Text = "Zoom autofit";
			buttonZoomAutofit.UseVisualStyleBackColor = true;
			buttonZoomAutofit.Click += new EventHandler(this.buttonZoomAutofit_Click);
			// 
			// buttonReset
			// 
			buttonReset.Dock = DockStyle.Fill;
			buttonReset.Location = new Point(113, 3);
			buttonReset.Name = "buttonReset";
			buttonReset.Size = new Size(104, 24);
			buttonReset.TabIndex = 8;
			buttonReset.Text = "Reset";
			buttonReset.UseVisualStyleBackColor = true;
			buttonReset.Click += new EventHandler(this.buttonReset_Click);
			// 
			// buttonGo
			// 
			buttonGo.Dock = DockStyle.Fill;
			buttonGo.Location = new Point(3, 3);
			buttonGo.Name = "buttonGo";
			buttonGo.Size = new Size(104, 24);
			buttonGo.TabIndex = 2;
			buttonGo.Text = "Go";
			buttonGo.UseVisualStyleBackColor = true;
			buttonGo.Click += new EventHandler(this.buttonGo_Click);
			// 
			// label2
			// 
			label2.Anchor = AnchorStyles.None;
			label2.AutoSize = true;
			label2.Location = new Point(341, 8);
			label2.Margin = new Padding(3);
			label2.Name = "label2";
			label2.Size = new Size(88, 13);
			label2.TabIndex = 9;
			label2.Text = "Number of nodes";
			// 
			// textBoxNodes
			// 
			textBoxNodes.Anchor = AnchorStyles.None;
			textBoxNodes.Location = new Point(445, 5);
			textBoxNodes.Name = "textBoxNodes";
			textBoxNodes.Size = new Size(100, 20);
			textBoxNodes.TabIndex = 10;
			// 
			// addflow
			// 
			addflow.CaptionModel.Dock = DockStyle.None;
			addflow.CaptionModel.FillColor = Color.Transparent;
			addflow.CaptionModel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			addflow.CaptionModel.GradientColor = Color.Transparent;
			addflow.CaptionModel.Location = ((PointF)(resources.GetObject("resource.Location")));
			addflow.CaptionModel.ShadowSize = new Size(8, 8);
			addflow.CaptionModel.Size = new SizeF(0F, 0F);
			addflow.CaptionModel.Tag = null;
			addflow.CaptionModel.Thickness = 1F;
			addflow.CaptionModel.ZOrder = -1;
			addflow.LinkSelectionAreaWidth = 6F;
			addflow.Location = new Point(0, 0);
			addflow.Name = "addflow";
			addflow.NodeModel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			addflow.NodeModel.GradientColor = SystemColors.Window;
			addflow.NodeModel.Location = ((PointF)(resources.GetObject("resource.Location1")));
			addflow.NodeModel.ShadowSize = new Size(8, 8);
			addflow.NodeModel.Size = new SizeF(0F, 0F);
			addflow.NodeModel.Tag = null;
			addflow.NodeModel.Thickness = 1F;
			addflow.NodeModel.ZOrder = -1;
			addflow.PinColor2 = Color.DarkGray;
			addflow.PinDrawColor = Color.DarkGray;
			addflow.RemovePointDistance = 6F;
			addflow.Size = new Size(586, 245);
			addflow.TabIndex = 0;
			// 
			// StressPanel
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(splitContainer1);
			Name = "StressPanel";
			Size = new Size(800, 450);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(splitContainer1)).EndInit();
			splitContainer1.ResumeLayout(false);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			ResumeLayout(false);

		}
		#endregion
	}
}
