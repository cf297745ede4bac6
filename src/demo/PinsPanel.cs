/*
 * Builds a demo diagram in which each link starts and ends on chosen pins of its nodes. The
 * constructor runs InitializeComponent first, which creates the addflow control and hooks its
 * SelectionChange event, then CreateDiagram, which styles the control and its models and adds four
 * nodes and six links. AddNode stores each node's pins in the order they are passed, and AddLink
 * names pins by that position, so reordering a node's points changes which pins its links use.
 * Selection changes go to the Mainform held in Form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the node pins demo: links end on the pins given when they are made.
	/// </summary>
	public class PinsPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public PinsPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "Nodes with Pins (points in percent of the node box); each link is made with the pin it starts from and the pin it ends on.\nThe pins are drawn with the control's PinSize, PinColor1, PinColor2 and PinDrawColor.";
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

		#endregion
		#region Code

		private void CreateDiagram(AddFlow addflow)
		{
			// basic settings
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;
			addflow.PageUnit = GraphicsUnit.Pixel;

			// the look of the pins
			addflow.PinSize = 8;
			addflow.PinColor1 = Color.White;
			addflow.PinColor2 = Color.Orange;
			addflow.PinDrawColor = Color.DarkRed;

			// model settings
			addflow.NodeModel.FillColor = Color.LightYellow;
			addflow.NodeModel.GradientColor = Color.Khaki;
			addflow.NodeModel.ShapeFamily = ShapeFamily.RectangularArea;
			addflow.LinkModel.DrawColor = Color.DarkRed;

			// A node with a pin in the middle of each side: 0 left, 1 top, 2 right, 3 bottom.
			Node a = AddNode(addflow, 60, 160, 100, 60, "Sides",
				new PointF(0, 50), new PointF(50, 0), new PointF(100, 50), new PointF(50, 100));
			// A node with a pin at each corner: 0 left top, 1 right top, 2 right bottom, 3 left bottom.
			Node b = AddNode(addflow, 360, 40, 100, 60, "Corners",
				new PointF(0, 0), new PointF(100, 0), new PointF(100, 100), new PointF(0, 100));
			// Five pins along the left side.
			Node c = AddNode(addflow, 360, 260, 100, 100, "Left side",
				new PointF(0, 10), new PointF(0, 30), new PointF(0, 50), new PointF(0, 70), new PointF(0, 90));
			// A pin inside the node, at its centre.
			Node d = AddNode(addflow, 640, 160, 80, 80, "Centre", new PointF(50, 50));

			// Each pair is origin pin index, then destination pin index: this link leaves pin 1 of
			// Sides, the top middle (50, 0), and ends on pin 0 of Corners, the left top (0, 0).
			AddLink(addflow, a, b, 1, 0);
			AddLink(addflow, a, b, 2, 3);
			// On the five-pin node, index 1 is (0, 30) and index 3 is (0, 70), so these two links
			// end at different heights on the same side.
			AddLink(addflow, a, c, 2, 1);
			AddLink(addflow, a, c, 3, 3);
			// Both links from Corners end on pin 0 of the Centre node, its only pin, so one pin
			// takes two links.
			AddLink(addflow, b, d, 1, 0);
			AddLink(addflow, b, d, 2, 0);
		}

		private Node AddNode(AddFlow addflow, float left, float top, float width, float height, string text, params PointF[] pins)
		{
			Node node = new Node(left, top, width, height, text, addflow);
			// The list is a copy of the params array, so later changes to that array do not reach
			// the node.
			node.Pins = new List<PointF>(pins);
			addflow.AddNode(node);
			return node;
		}

		private void AddLink(AddFlow addflow, Node org, Node dst, int pinOrg, int pinDst)
		{
			addflow.AddLink(new Link(org, dst, pinOrg, pinDst, null, addflow));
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
			// PinsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "PinsPanel";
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
