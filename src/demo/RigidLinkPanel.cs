/*
 * Builds a demo diagram of two identical rows, each with three nodes joined by three bent links,
 * plus a label that explains it. Only the links of the second row are made rigid and drawn red.
 * The constructor runs InitializeComponent first, then fills the label and calls CreateDiagram.
 * Selection changes in the diagram are passed to the owning main form through the Form property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the rigid links demo: links whose shape the user cannot change, beside ordinary
	/// links.
	/// </summary>
	public class RigidLinkPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public RigidLinkPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "The red links are rigid: IsStretchable is false, so their points cannot be dragged, and IsAdjustOrg and IsAdjustDst\nkeep their ends where they are when a node moves. The blue links above are ordinary links.";
			label1.AutoSize = true;

			CreateDiagram(addflow);
		}

		#endregion
		#region Implementation

		public AddFlow AddFlow
		{
			get { return addflow; }
		}

		public Form Form
		{
			get; set;
		}

		/// <summary>
		/// Form must hold a Mainform before the first selection change; otherwise the cast yields
		/// null and the call throws a NullReferenceException.
		/// </summary>
		void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		#endregion
		#region Code

		private void CreateDiagram(AddFlow addflow)
		{
			// basic settings
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;
			addflow.PageUnit = GraphicsUnit.Pixel;

			// model settings
			addflow.NodeModel.FillColor = Color.AliceBlue;
			addflow.NodeModel.GradientColor = Color.LightBlue;
			addflow.NodeModel.ShapeFamily = ShapeFamily.RoundedRectangle;
			addflow.LinkModel.LineStyle = LineStyle.Polyline;
			addflow.LinkModel.DrawColor = Color.Blue;
			addflow.CaptionModel.DrawColor = Color.Transparent;
			addflow.CaptionModel.FillColor = Color.Transparent;
			addflow.CaptionModel.GradientColor = Color.Transparent;

			// Two rows of the same nodes and links; only the links of the second row are rigid.
			for (int row = 0; row < 2; row++)
			{
				// Each row is 220 pixels below the previous one. Row 0 puts A and C at y 50 and B
				// at 150; row 1 puts them at 270 and 370. The caption sits 40 above its row.
				float y = 50 + row * 220;
				addflow.AddCaption(new Caption(40, y - 40, 300, 20, row == 0 ? "Ordinary links" : "Rigid links", null, addflow));
				Node a = AddNode(addflow, 40, y, "A");
				Node b = AddNode(addflow, 300, y + 100, "B");
				Node c = AddNode(addflow, 560, y, "C");
				// Each bend lines up with two node centres, so the link makes one right angle. In
				// row 0, A spans x 40–140 and B spans y 150–200, so the bend (90, 175) sits below
				// A's centre and level with B's. The A–C bend at y 40 lies above both nodes.
				AddLink(addflow, a, b, new PointF(90, y + 125), row == 1);
				AddLink(addflow, b, c, new PointF(610, y + 125), row == 1);
				AddLink(addflow, a, c, new PointF(350, y - 10), row == 1);
			}
		}

		private Node AddNode(AddFlow addflow, float left, float top, string text)
		{
			Node node = new Node(left, top, 100, 50, text, addflow);
			addflow.AddNode(node);
			return node;
		}

		/// <summary>
		/// Adds a link bent at one point. Everything is set before AddLink, so that no undo step
		/// is recorded.
		/// </summary>
		private void AddLink(AddFlow addflow, Node org, Node dst, PointF bend, bool rigid)
		{
			Link link = new Link(org, dst, null, addflow);
			link.AddPoint(bend);
			if (rigid)
			{
				// The ends are on the node outlines once the point is added; from now on they
				// stay there.
				link.IsStretchable = false;
				link.IsAdjustOrg = true;
				link.IsAdjustDst = true;
				link.DrawColor = Color.Red;
			}
			addflow.AddLink(link);
		}

		#endregion
		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addflow = new Norritia.Flow.AddFlow();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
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
			this.splitContainer1.Panel2.Controls.Add(this.label1);
			this.splitContainer1.Size = new System.Drawing.Size(800, 450);
			this.splitContainer1.SplitterDistance = 380;
			this.splitContainer1.TabIndex = 0;
			// 
			// addflow
			// 
			this.addflow.Location = new System.Drawing.Point(0, 0);
			this.addflow.Name = "addflow";
			this.addflow.Size = new System.Drawing.Size(800, 380);
			this.addflow.TabIndex = 0;
			this.addflow.SelectionChange += new Norritia.Flow.AddFlow.SelectionChangeEventHandler(this.addflow_SelectionChange);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// RigidLinkPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "RigidLinkPanel";
			this.Size = new System.Drawing.Size(800, 450);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
