/*
 * Builds a demo panel showing a fixed state diagram of five nodes and twelve labelled links, with
 * an explanatory label beneath it. The link model is switched to Bezier while the links are
 * created and set back to Polyline at the end of CreateDiagram. Each curved link gets its shape by
 * overwriting points 1 and 2 with SetPoint. Links that start and end on the same node use those
 * two points to draw a loop outside that node. One link is changed afterwards to an orange spline
 * with a losange arrow. Selection changes are forwarded to the Form property, which must hold a
 * Mainform by then.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Geometries;

namespace demo
{
    //================================================================================
	/// <summary>
    /// Panel for the state diagram demo
	/// </summary>
	/// <example>Panel places on a <see cref="UserControl"/></example>
	//================================================================================
	public class StateDiagramPanel : UserControl
	{
        #region Data
        /// <summary>Control's required designer variable</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-created controls; each is null until InitializeComponent assigns it.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AddFlow addflow;
        private Label label1;
        #endregion

        #region Construction
        //========================================================================
        /// <summary>
        /// Constructor of StateDiagramPanel class
        /// </summary>
        //========================================================================
        public StateDiagramPanel()
		{
			// Must run first, because label1 and addflow are created here.
			InitializeComponent();
			Dock = DockStyle.Fill;

			// Replaces the designer placeholder text; AutoSize lets the label widen to fit the
			// longer sentence.
			label1.Text = "In this diagram, all the links are Bezier links except the orange one whose LineStyle is 'Spline'.";
			label1.AutoSize = true;

			CreateDiagram(addflow);
		}
        #endregion

        #region Public data access
        /// <summary>Gets the addflow</summary>
        public AddFlow AddFlow { get { return addflow; } }
		/// <summary>Gets or sets track form</summary>
		public Form Form{ get; set; }
        #endregion

        #region HandleSelection
        //========================================================================
        /// <summary>
        /// Method to create diagram
        /// </summary>
        //========================================================================
        private void CreateDiagram(AddFlow addflow)
		{
            // ------ AddFlow default settings
            addflow.Dock = DockStyle.Fill;
            addflow.BorderStyle = BorderStyle.FixedSingle;
            addflow.BackColor = SystemColors.Window;

            // Define the grid
            addflow.GridDraw = true;
            addflow.GridSnap = true;
            addflow.GridStyle = GridStyle.Dots;
            addflow.GridColor = Color.Silver;
            addflow.GridSize = new Size(20, 20);

            addflow.AutoScroll = true;

            // The handler casts Form to Mainform and calls it, so Form has to be set before the
            // user selects anything.
            addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

            // Define node's apparence
            addflow.NodeModel.DrawColor = Color.Navy;
            addflow.NodeModel.FillColor = Color.White;
            addflow.NodeModel.GradientColor = Color.LightBlue;
            addflow.NodeModel.ShapeFamily = ShapeFamily.RectangularArea;
            
            // Define link's apparence
            addflow.LinkModel.LineStyle = LineStyle.Bezier;
            addflow.LinkModel.DrawColor = Color.Navy;
            addflow.LinkModel.FillColor = Color.Yellow;

            // ------ Define the states, location and size
            Node N1 = new Node(36, 249, 106.5f, 48, "Development", addflow);
            // Positions and sizes may be fractional; each node is built first and added to the
            // diagram in a separate step below.
            Node N2 = new Node(309, 250.5f, 96, 48, "Alpha tests", addflow);
            Node N3 = new Node(201, 61.5f, 81, 64.5f, "Design phase", addflow);
            Node N4 = new Node(310.5f, 432, 112.5f, 49.5f, "Beta tests", addflow);
            Node N5 = new Node(43.5f, 453, 111, 45, "Release", addflow);
            addflow.AddNode(N1); // to addflow
            addflow.AddNode(N2);
            addflow.AddNode(N3);
            addflow.AddNode(N4);
            addflow.AddNode(N5);

            // ------ Define the transition between state, source, destination and text
            // First link
            Link L1 = AddLink(addflow, N1, N2, "End");
            // Both points sit at y 228, above the tops of N1 (249) and N2 (250.5), so the End link
            // arcs over the gap between them.
            L1.SetPoint(new PointF(177, 228), 1);
            L1.SetPoint(new PointF(260, 228), 2);

            // 2nd.
            Link L2 = AddLink(addflow, N3, N3, "Test");
            // Self-link: both points lie above N3's top at 61.5 (y 21 and 7.5), so the loop rises
            // over the node.
            L2.SetPoint(new PointF(331.5f, 21), 1);
            L2.SetPoint(new PointF(195, 7.5f), 2);

            // 3rd.
            Link L3 = AddLink(addflow, N2, N1, "Problem");
            // Both points sit at y 300, just below the bottoms of N1 (249 + 48 = 297) and N2
            // (250.5 + 48 = 298.5), keeping this return link apart from L1 above.
            L3.SetPoint(new PointF(250, 300), 1);
            L3.SetPoint(new PointF(213, 300), 2);

            // 4th.
            Link L4 = AddLink(addflow, N2, N4, "Stable");
            // Both points sit at y 320, between the bottom of N2 (298.5) and the top of N4 (432).
            L4.SetPoint(new PointF(351, 320), 1);
            L4.SetPoint(new PointF(324, 320), 2);

            // 5th.
            AddLink(addflow, N4, N5, "Work");

            // 6th.
            AddLink(addflow, N5, N1, "new features");

            // 7th.
            Link L7 = AddLink(addflow, N5, N5, "bug");
            // N5 ends at y 498 (453 + 45); the points at 564 and 586.5 put the loop below it.
            L7.SetPoint(new PointF(175.5f, 564), 1);
            L7.SetPoint(new PointF(58.5f, 586.5f), 2);

            // 8th
            Link L6 = AddLink(addflow, N3, N1, "Development decision");
            L6.SetPoint(new PointF(120, 153), 1);
            L6.SetPoint(new PointF(130, 153), 2);

            // 9th
            Link L8 = AddLink(addflow, N2, N2, "bug");
            // Both points sit at y 200, above N2's top at 250.5, so this loop rises over the node.
            L8.SetPoint(new PointF(420, 200), 1);
            L8.SetPoint(new PointF(280, 200), 2);

            // 10th
            Link L9 = AddLink(addflow, N4, N4, "bug");
            // N4's right edge is at 423 (310.5 + 112.5) and its top at 432; the points above and
            // to the right of that corner place the loop there.
            L9.SetPoint(new PointF(480, 408), 1);
            L9.SetPoint(new PointF(409.5f, 366), 2);

           // 11th
            Link L10 = AddLink(addflow, N2, N1, "new ideas");
            L10.SetPoint(new PointF(270, 370), 1);
            L10.SetPoint(new PointF(250, 370), 2);

            // 12th
            Link L11 = AddLink(addflow, N4, N1, "Design problem");
            // Overrides the Bezier model value for this link only; the color and destination arrow
            // below also apply only here.
            L11.LineStyle = LineStyle.Spline;
            L11.DrawColor = Color.Orange;
            L11.SetPoint(new PointF(255, 396), 1);
            L11.SetPoint(new PointF(169.5f, 357), 2);
            // Replaces this link's destination arrow with a 14 by 14 losange shape.
            L11.ArrowDst = PredefinedGeometry.GetLinkArrowStyle(LinkArrowStyle.Losange, 14, 14); // the arrow of that link is a losange

            // Restore default aspect of AddFlow
            addflow.LinkModel.LineStyle = LineStyle.Polyline;
		}
        //========================================================================
        /// <summary>
        /// Method to add link
        /// </summary>
        //========================================================================
        private Link AddLink(AddFlow addflow, Node org, Node dst, string text)
		{
			// The text becomes the transition label shown with the link.
			Link link = new Link(org, dst, text, addflow);
			addflow.AddLink(link);

			return link;
		}
        //========================================================================
        /// <summary>
        /// Method to handle selection
        /// </summary>
        //========================================================================
        private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}
        #endregion

        #region Dispose
        //========================================================================
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        //========================================================================
        protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose, not during finalization;
			// base.Dispose then disposes the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        #endregion

        #region Component Designer generated code
        //========================================================================
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        //========================================================================
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(demo.StateDiagramPanel));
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
            this.addflow.CaptionModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.CaptionModel.IsEditable = true;
            this.addflow.CaptionModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
            this.addflow.CaptionModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.CaptionModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.CaptionModel.Tag = null;
            this.addflow.CaptionModel.Thickness = 1F;
            this.addflow.CaptionModel.ZOrder = -1;
            this.addflow.LinkSelectionAreaWidth = 6F;
            this.addflow.Location = new System.Drawing.Point(3, 0);
            this.addflow.Name = "addflow";
            this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.NodeModel.IsEditable = true;
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location1")));
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.Thickness = 1F;
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.PinColor2 = System.Drawing.Color.Yellow;
            this.addflow.RemovePointDistance = 6F;
            this.addflow.Size = new System.Drawing.Size(617, 286);
            this.addflow.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // StateDiagramPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "StateDiagramPanel";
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
