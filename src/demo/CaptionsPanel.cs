/*
 * Builds a Windows Forms panel that shows a diagram of captions, with the diagram in the top half
 * of a horizontal split and a title label in the bottom half. The constructor first creates and
 * lays out the child controls, then sets the label text and fills the diagram. The diagram holds
 * three groups: a caption attached to a node, five captions docked to the sides and centre of a
 * frame node, and three captions placed along a link. Selection changes in the diagram are passed
 * on to the host form.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Norritia.Flow;

namespace demo
{
	public class CaptionsPanel: UserControl
	{
		IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;
		
		#region Constructors and destructors
		
		public CaptionsPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

            label1.Text = "Captions";
            label1.AutoSize = true;

			// This runs after InitializeComponent because it needs the diagram control created
			// there.
			CreateDiagram(addflow);
		}

		#endregion
		#region Implementation

		public Norritia.Flow.AddFlow AddFlow
		{
		    get { return addflow; }
		}
		
		public Form Form
		{
		    get; set;
		}
		
		/// <summary>
		/// Form must hold a Mainform before a selection changes, because the handler casts it and
		/// calls it directly.
		/// </summary>
		void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
		    (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}
	    #endregion
	    #region Code

        /// <summary>
        /// The node and link model settings come before any item is created, and each item is
        /// created with null text and this diagram as its owner.
        /// </summary>
        private void CreateDiagram(AddFlow addflow)
        {
            // basic settings
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = GraphicsUnit.Pixel;

            // model settings
            addflow.NodeModel.DrawColor = Color.Blue;
            addflow.NodeModel.FillColor = Color.LightBlue;
            addflow.NodeModel.GradientColor = Color.LightBlue;
            addflow.NodeModel.ShapeFamily = ShapeFamily.Plain;
            addflow.LinkModel.IsArrowDst = false;
            addflow.LinkModel.DrawColor = Color.Blue;

            // adding content items
            Node a = new Node(40, 100, 80, 80, null, addflow);
            addflow.AddNode(a);
            // The caption is owned by node a and placed at y 60 with height 20, so it ends at 80,
            // 20 pixels above the node's top at 100.
            Caption c = new Caption(40, 60, 80, 20, "caption 1", a, addflow);
            addflow.AddCaption(c);

            Node b = new Node(460, 40, 250, 200, null, addflow);
            b.ShapeFamily = ShapeFamily.Frame;
            addflow.AddNode(b);

            // Each of these five captions belongs to frame node b and gets a different Dock side
            // and colour, so its starting rectangle does not set where it ends up.
            // IsHitTestVisible is off for all five.
            Caption b1 = new Caption(50, 130, 90, 20, "1: Top", b, addflow);
            b1.DrawColor = Color.Transparent;
            b1.FillColor = Color.LightGreen;
            b1.GradientColor = Color.LightGreen;
            b1.Dock = DockStyle.Top;
            b1.IsHitTestVisible = false;
            Caption b2 = new Caption(50, 160, 60, 20, "2: Left", b, addflow);
            b2.DrawColor = Color.Transparent;
            b2.FillColor = Color.Yellow;
            b2.GradientColor = Color.Yellow;
            b2.Dock = DockStyle.Left;
            b2.IsHitTestVisible = false;
            Caption b3 = new Caption(50, 190, 60, 20, "3: Bottom", b, addflow);
            b3.DrawColor = Color.Transparent;
            b3.FillColor = Color.LightSalmon;
            b3.GradientColor = Color.LightSalmon;
            b3.Dock = DockStyle.Bottom;
            b3.IsHitTestVisible = false;
            Caption b4 = new Caption(50, 220, 60, 20, "4: Right", b, addflow);
            b4.DrawColor = Color.Transparent;
            b4.FillColor = Color.LightGray;
            b4.GradientColor = Color.LightGray;
            b4.Dock = DockStyle.Right;
            b4.IsHitTestVisible = false;
            Caption b5 = new Caption(50, 250, 90, 20, "5: Fill", b, addflow);
            b5.DrawColor = Color.Transparent;
            b5.FillColor = Color.LightSlateGray;
            b5.GradientColor = Color.LightSlateGray;
            b5.Dock = DockStyle.Fill;
            b5.IsHitTestVisible = false;
            addflow.AddCaption(b1);
            addflow.AddCaption(b2);
            addflow.AddCaption(b3);
            addflow.AddCaption(b4);
            addflow.AddCaption(b5);

            Node c1 = new Node(60, 400, 40, 40, null, addflow);
            addflow.AddNode(c1);
            Node c2 = new Node(660, 400, 40, 40, null, addflow);
            addflow.AddNode(c2);
            // The link runs from c1, whose right edge is at x 100, to c2, whose left edge is at
            // 660.
            Link cl = new Link(c1, c2, null, addflow);
            addflow.AddLink(cl);

            // Link positioned captions
            Caption c3 = new Caption(100, 380, 140, 20, "AnchorPositionOnLink 0", cl, addflow);
            // The three captions take anchor positions 0, 0.5 and 1 on the same link.
            c3.AnchorPositionOnLink = 0;
            addflow.AddCaption(c3);
            Caption c4 = new Caption(310, 380, 140, 20, "AnchorPositionOnLink 0.5", cl, addflow);
            c4.AnchorPositionOnLink = 0.5f;
            addflow.AddCaption(c4);
            Caption c5 = new Caption(520, 380, 140, 20, "AnchorPositionOnLink 1", cl, addflow);
            c5.AnchorPositionOnLink = 1;
            addflow.AddCaption(c5);
        }

		#endregion
	    
		#region About to next

		protected override void Dispose(bool disposing)
		{
			// Contained components are released only on an explicit dispose, not during
			// finalization.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Panel1 holds the diagram and Panel2 holds the label. A SplitterDistance of 380 out of a
		/// height of 450 leaves about 70 pixels for the label area.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaptionsPanel));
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
			this.splitContainer1.TabIndex = 4;
			// 
			// addflow
			// 
			this.addflow.CaptionModel.Dock = System.Windows.Forms.DockStyle.None;
			this.addflow.CaptionModel.FillColor = System.Drawing.Color.Transparent;
			this.addflow.CaptionModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addflow.CaptionModel.GradientColor = System.Drawing.Color.Transparent;
			this.addflow.CaptionModel.IsEditable = true;
			this.addflow.CaptionModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
			this.addflow.CaptionModel.ShadowSize = new System.Drawing.Size(8, 8);
			this.addflow.CaptionModel.Size = new System.Drawing.SizeF(0F, 0F);
			this.addflow.CaptionModel.Tag = null;
			this.addflow.CaptionModel.Thickness = 1F;
			this.addflow.CaptionModel.ZOrder = -1;
			this.addflow.HandleColor2 = System.Drawing.Color.Lime;
			this.addflow.LinkSelectionAreaWidth = 6F;
			this.addflow.Location = new System.Drawing.Point(0, 0);
			this.addflow.Name = "addflow";
			this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addflow.NodeModel.IsEditable = true;
			this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location1")));
			this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
			this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
			this.addflow.NodeModel.Tag = null;
			this.addflow.NodeModel.Thickness = 1F;
			this.addflow.NodeModel.ZOrder = -1;
			this.addflow.RemovePointDistance = 6F;
			this.addflow.Size = new System.Drawing.Size(643, 295);
			this.addflow.TabIndex = 0;
			this.addflow.SelectionChange += new Norritia.Flow.AddFlow.SelectionChangeEventHandler(this.addflow_SelectionChange);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Navy;
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// CaptionsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "CaptionsPanel";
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
