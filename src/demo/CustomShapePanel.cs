/*
 * Builds a demo diagram in an AddFlow control whose node outlines are GraphicsPaths made in code.
 * The constructor runs InitializeComponent, which creates the split container, the AddFlow and the
 * label, then sets the label text and calls CreateDiagram. CreateDiagram sets the NodeModel and
 * LinkModel defaults, adds five nodes through AddNode, each with a path from Star, Heart or
 * Polygon laid out in a 100 by 100 square, and joins them with five links. Selection changes go to
 * the Mainform held in Form, so Form has to be set before the user selects anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the node custom shape demo: the node outlines are paths built here.
	/// </summary>
	public class CustomShapePanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public CustomShapePanel()
		{
			// Must come first: the addflow and label1 fields stay null until InitializeComponent
			// creates them.
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "Each node's GraphicsPath is a shape the program builds in a 100 x 100 square; the node stretches it to its box.\nNodes you draw take the star of the NodeModel.";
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
			addflow.NodeModel.FillColor = Color.White;
			addflow.NodeModel.GradientColor = Color.SkyBlue;
			addflow.NodeModel.DrawColor = Color.SteelBlue;
			// Star() returns a new GraphicsPath on each call, so the model and each star node
			// below hold their own path object.
			addflow.NodeModel.GraphicsPath = Star();
			addflow.LinkModel.DrawColor = Color.SteelBlue;

			Node star = AddNode(addflow, 40, 40, 120, 120, "Star", Star());
			// A block arrow pointing right
			Node arrow = AddNode(addflow, 300, 60, 140, 80, "Arrow", Polygon(0, 30, 60, 30, 60, 0, 100, 50, 60, 100, 60, 70, 0, 70));
			// A plus sign with twelve corners, whose arms are 30 wide and run from 35 to 65 across
			// the square.
			Node cross = AddNode(addflow, 580, 50, 100, 100, "Cross", Polygon(35, 0, 65, 0, 65, 35, 100, 35, 100, 65, 65, 65, 65, 100, 35, 100, 35, 65, 0, 65, 0, 35, 35, 35));
			Node heart = AddNode(addflow, 300, 240, 120, 110, "Heart", Heart());
			// The same star, stretched to a wide box
			Node wide = AddNode(addflow, 560, 250, 160, 80, "Wide star", Star());

			addflow.AddLink(new Link(star, arrow, null, addflow));
			addflow.AddLink(new Link(arrow, cross, null, addflow));
			addflow.AddLink(new Link(star, heart, null, addflow));
			addflow.AddLink(new Link(heart, wide, null, addflow));
			addflow.AddLink(new Link(cross, wide, null, addflow));
		}

		private Node AddNode(AddFlow addflow, float left, float top, float width, float height, string text, GraphicsPath path)
		{
			Node node = new Node(left, top, width, height, text, addflow);
			node.GraphicsPath = path;
			addflow.AddNode(node);
			return node;
		}

		/// <summary>
		/// A five-pointed star: ten corners, every other one on the outer circle of radius 50,
		/// the first at the top.
		/// </summary>
		private static GraphicsPath Star()
		{
			float[] xy = new float[20];
			for (int i = 0; i < 10; i++)
			{
				// i = 0 gives -pi/2, and with y growing downward that puts the first corner at
				// (50, 0), the top; each step turns 36 degrees. For i = 1, radius 20 at -54
				// degrees gives about (61.8, 33.8).
				double angle = Math.PI * (i / 5.0 - 0.5);
				float radius = i % 2 == 0 ? 50 : 20;
				xy[2 * i] = 50 + radius * (float)Math.Cos(angle);
				xy[2 * i + 1] = 50 + radius * (float)Math.Sin(angle);
			}
			return Polygon(xy);
		}

		/// <summary>
		/// Two lobes of Bezier curves meeting at the top middle and at the bottom point.
		/// </summary>
		private static GraphicsPath Heart()
		{
			GraphicsPath path = new GraphicsPath();
			// Each curve starts at the end point of the one before, so the four curves trace one
			// outline that starts and ends at (50, 25).
			path.AddBezier(50, 25, 50, 0, 0, 0, 0, 30);
			path.AddBezier(0, 30, 0, 60, 50, 80, 50, 100);
			path.AddBezier(50, 100, 50, 80, 100, 60, 100, 30);
			path.AddBezier(100, 30, 100, 0, 50, 0, 50, 25);
			path.CloseFigure();
			return path;
		}

		/// <summary>A closed polygon through x, y pairs</summary>
		private static GraphicsPath Polygon(params float[] xy)
		{
			// Integer division: an odd count of values drops the last one.
			PointF[] points = new PointF[xy.Length / 2];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = new PointF(xy[2 * i], xy[2 * i + 1]);
			}
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(points);
			return path;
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
			// CustomShapePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "CustomShapePanel";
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
