using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the owner draw demo: the panel paints the items whose IsOwnerDraw is true.
	/// </summary>
	public class OwnerDrawPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public OwnerDrawPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "The items whose IsOwnerDraw is true are painted by the panel in its OwnerDraw event handler:\nthe nodes as cards with a title band, the links as double lines. The node and link at the bottom are drawn by the control.";
			label1.AutoSize = true;

			// Runs after InitializeComponent, which creates addflow.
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
		/// Form must be set to a Mainform before any selection change; otherwise the cast yields
		/// null and the call throws.
		/// </summary>
		void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		/// <summary>
		/// Paints an owner drawn item. The Graphics is already in diagram coordinates, so the item
		/// coordinates are used as they are.
		/// </summary>
		void addflow_OwnerDraw(object sender, OwnerDrawEventArgs e)
		{
			if (e.Item is Node)
			{
				DrawCard(e.Graphics, (Node)e.Item);
			}
			else if (e.Item is Link)
			{
				DrawDoubleLine(e.Graphics, (Link)e.Item);
			}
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

			// model settings: the nodes and links made from the models, the user's too, are owner drawn
			addflow.NodeModel.IsOwnerDraw = true;
			addflow.NodeModel.FillColor = Color.White;
			addflow.NodeModel.GradientColor = Color.LightGoldenrodYellow;
			addflow.NodeModel.DrawColor = Color.DarkOrange;
			addflow.NodeModel.TextColor = Color.SaddleBrown;
			addflow.LinkModel.IsOwnerDraw = true;
			addflow.LinkModel.LineStyle = LineStyle.Polyline;
			addflow.LinkModel.DrawColor = Color.DarkOrange;

			Node a = AddNode(addflow, 40, 40, 120, 70, "Request");
			Node b = AddNode(addflow, 320, 40, 120, 70, "Review");
			Node c = AddNode(addflow, 320, 200, 120, 70, "Approve");
			Node d = AddNode(addflow, 600, 120, 120, 70, "Archive");
			addflow.AddLink(new Link(a, b, null, addflow));
			addflow.AddLink(new Link(b, c, null, addflow));
			Link ac = new Link(a, c, null, addflow);
			ac.AddPoint(new PointF(100, 235));
			addflow.AddLink(ac);
			addflow.AddLink(new Link(c, d, null, addflow));

			// The same kind of items, drawn by the control
			// (the flags are cleared before the items are added, so that no undo step is recorded)
			Node e = new Node(600, 300, 120, 70, "Drawn by AddFlow", addflow);
			e.IsOwnerDraw = false;
			addflow.AddNode(e);
			Link de = new Link(d, e, null, addflow);
			de.IsOwnerDraw = false;
			addflow.AddLink(de);
		}

		private Node AddNode(AddFlow addflow, float left, float top, float width, float height, string text)
		{
			Node node = new Node(left, top, width, height, text, addflow);
			addflow.AddNode(node);
			return node;
		}

		/// <summary>
		/// A card: a box filled with a vertical gradient, a title band of the draw colour with a
		/// round mark, and the text below the band.
		/// </summary>
		private void DrawCard(Graphics g, Node node)
		{
			RectangleF r = node.Bounds;
			RectangleF band = new RectangleF(r.X, r.Y, r.Width, r.Height / 4);
			using (Brush fill = new LinearGradientBrush(r, node.FillColor, node.GradientColor, LinearGradientMode.Vertical))
			using (Brush bandBrush = new SolidBrush(node.DrawColor))
			using (Pen pen = new Pen(node.DrawColor, node.Thickness))
			using (Brush text = new SolidBrush(node.TextColor))
			using (StringFormat format = new StringFormat())
			{
				g.FillRectangle(fill, r);
				g.FillRectangle(bandBrush, band);
				g.FillEllipse(Brushes.White, r.X + 4, band.Y + band.Height / 4, band.Height / 2, band.Height / 2);
				g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(node.Text, node.Font, text, new RectangleF(r.X, band.Bottom, r.Width, r.Height - band.Height), format);
			}
		}

		/// <summary>
		/// A double line through the link points: a wide line of the draw colour with a narrow
		/// line of the background colour over it, and a dot at the destination.
		/// </summary>
		private void DrawDoubleLine(Graphics g, Link link)
		{
			PointF[] points = link.Points.ToArray();
			PointF end = points[points.Length - 1];
			using (Pen outer = new Pen(link.DrawColor, 5 * link.Thickness))
			using (Pen inner = new Pen(addflow.BackColor, 2 * link.Thickness))
			using (Brush dot = new SolidBrush(link.DrawColor))
			{
				outer.LineJoin = LineJoin.Round;
				inner.LineJoin = LineJoin.Round;
				g.DrawLines(outer, points);
				g.DrawLines(inner, points);
				g.FillEllipse(dot, end.X - 4, end.Y - 4, 8, 8);
			}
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
			this.addflow.OwnerDraw += new Norritia.Flow.AddFlow.OwnerDrawEventHandler(this.addflow_OwnerDraw);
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
			// OwnerDrawPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "OwnerDrawPanel";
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
