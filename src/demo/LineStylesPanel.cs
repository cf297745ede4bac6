/*
 * Shows one link for each value of the LineStyle enum, each between its own pair of nodes.
 * CreateDiagram reads the enum values, lays the pairs out in a grid of three columns, and names
 * each link after its style. For Polyline and OrthogonalSegment it adds inner points; for Bezier,
 * Spline and CompatibilityLink it moves the two inner points the style already gave the link.
 * Selection changes go to the Mainform held in Form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the link line styles demo: one link for each line style.
	/// </summary>
	public class LineStylesPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public LineStylesPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "One link for each LineStyle, with the name of the style as its text. The program sets the inner points of the Polyline\nand OrthogonalSegment links, and moves those of the Bezier, Spline and CompatibilityLink links.";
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
			addflow.NodeModel.FillColor = Color.Honeydew;
			addflow.NodeModel.GradientColor = Color.PaleGreen;
			addflow.NodeModel.ShapeFamily = ShapeFamily.RoundedRectangle;
			addflow.LinkModel.DrawColor = Color.DarkGreen;
			addflow.LinkModel.BackMode = BackMode.Opaque;

			// A grid of three by three cells. In each, the link goes from a node at the top left
			// (centre x + 30, y + 15) to a node at the bottom right (centre x + 190, y + 105).
			LineStyle[] styles = (LineStyle[])Enum.GetValues(typeof(LineStyle));
			for (int i = 0; i < styles.Length; i++)
			{
				// Column i % 3, row i / 3: for i = 4, x = 30 + 260 = 290 and y = 20 + 150 = 170.
				// More than nine styles would add rows below the three.
				float x = 30 + i % 3 * 260;
				float y = 20 + i / 3 * 150;
				Node org = new Node(x, y, 60, 30, null, addflow);
				Node dst = new Node(x + 160, y + 90, 60, 30, null, addflow);
				addflow.AddNode(org);
				addflow.AddNode(dst);

				Link link = new Link(org, dst, styles[i].ToString(), addflow);
				// The style is set before the points: it gives the link the points it starts with.
				link.LineStyle = styles[i];
				switch (styles[i])
				{
					case LineStyle.Polyline:
						// The first inner point is low, at y + 110, and the second high, at y +
						// 10, so the line goes down and back up before reaching the destination.
						link.AddPoint(new PointF(x + 70, y + 110));
						link.AddPoint(new PointF(x + 130, y + 10));
						break;
					case LineStyle.OrthogonalSegment:
						// Right, down, right: each segment horizontal or vertical.
						link.AddPoint(new PointF(x + 110, y + 15));
						// Both points sit at x + 110; the first at the origin's centre height y +
						// 15, this one at the destination's centre height y + 105.
						link.AddPoint(new PointF(x + 110, y + 105));
						break;
					case LineStyle.Bezier:
					case LineStyle.Spline:
					case LineStyle.CompatibilityLink:
						// Indexes 1 and 2 are the inner points.
						link.SetPoint(new PointF(x + 160, y + 15), 1);
						// The inner points are crossed sideways: the one at the origin's height
						// lies to the right, at x + 160, and the one at the destination's height
						// to the left, at x + 60.
						link.SetPoint(new PointF(x + 60, y + 105), 2);
						break;
				}
				addflow.AddLink(link);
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
			// LineStylesPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "LineStylesPanel";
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
