/*
 * Shows four pairs of nodes, each joined by one link: a polyline with one bend, a straight link, a
 * Bezier curve, and a red link that cannot be stretched. AddPair creates both nodes and the link
 * and returns the link, so CreateDiagram can set its style and points afterwards. Diagram-wide
 * settings decide how close a press must be to pick a link and when a dragged bend is dropped.
 * Selection changes go to the main form held in Form.
 */
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the stretching links demo
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class StretchingLinksPanel : UserControl
    {
        #region Data
        /// <summary>Control's required designer variable</summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AddFlow addflow;
        private Label label1;
        #endregion

        #region Construction
        //========================================================================
        /// <summary>
        /// Constructor of StretchingLinksPanel class
        /// </summary>
        //========================================================================
        public StretchingLinksPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            // The numbers 10 and 8 in this text repeat the RemovePointDistance and
            // LinkSelectionAreaWidth values set in CreateDiagram, so both places must change
            // together.
            label1.Text = "Drag a link's points or line to bend it; drag a bend back into line to remove it (RemovePointDistance 10).\nA link is picked within LinkSelectionAreaWidth 8 of its line. The red link is not stretchable (IsStretchable = false).";
            label1.AutoSize = true;

            CreateDiagram(addflow);
        }
        #endregion

        #region Public data access
        /// <summary>Gets the addflow</summary>
        public AddFlow AddFlow { get { return addflow; } }
        /// <summary>Gets or sets the main form, which shows the selection</summary>
        public Form Form { get; set; }
        #endregion

        #region Diagram
        //========================================================================
        /// <summary>
        /// Method to create diagram
        /// </summary>
        //========================================================================
        private void CreateDiagram(AddFlow addflow)
        {
            // Dock Fill overrides the 643 by 295 size from InitializeComponent, so the diagram
            // fills the top panel of the split container.
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = GraphicsUnit.Pixel;

            // A press within 8 pixels of a link's line picks the link.
            addflow.LinkSelectionAreaWidth = 8;
            // A bend dragged back to less than 10 pixels from the straight line between its
            // neighbours is removed.
            addflow.RemovePointDistance = 10;

            addflow.NodeModel.ShapeFamily = ShapeFamily.RoundedRectangle;
            addflow.NodeModel.FillColor = Color.Honeydew;
            addflow.LinkModel.DrawColor = Color.DarkGreen;
            addflow.LinkModel.BackMode = BackMode.Opaque;

            // ------ Stretchable links, the model's default
            Link polyline = AddPair(addflow, 30, "Polyline: drag its bend");
            polyline.LineStyle = LineStyle.Polyline;
            // The polyline's nodes span x 40–140 and 460–560, with centres at y 50. The bend (300,
            // 20) therefore lies midway between them and 30 above the line, giving a shallow peak.
            polyline.AddPoint(new PointF(300, 20));

            AddPair(addflow, 130, "Straight: drag the line to bend it");

            Link bezier = AddPair(addflow, 230, "Bezier: drag its control points");
            bezier.LineStyle = LineStyle.Bezier;
            // The two control points lie 60 above and 60 below the centre line y 250, at x 220 and
            // 380, so the curve forms an S between the nodes.
            bezier.SetPoint(new PointF(220, 190), 1);
            bezier.SetPoint(new PointF(380, 310), 2);

            // ------ The one link that keeps its shape
            Link rigid = AddPair(addflow, 330, "IsStretchable = false");
            rigid.IsStretchable = false;
            rigid.DrawColor = Color.Red;
        }
        //========================================================================
        /// <summary>
        /// Adds two nodes side by side at the given top and the link between them
        /// </summary>
        //========================================================================
        private Link AddPair(AddFlow addflow, float top, string text)
        {
            // Both nodes have no text; the text goes on the link instead. The origin is always the
            // left node, with a 320-pixel gap to the right one (140 to 460).
            Node org = new Node(40, top, 100, 40, null, addflow);
            Node dst = new Node(460, top, 100, 40, null, addflow);
            addflow.AddNode(org);
            addflow.AddNode(dst);
            Link link = new Link(org, dst, text, addflow);
            // The link is added to the diagram before it is returned, so the caller's LineStyle
            // and point changes apply to a link already in the diagram.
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
            // The components container is released only on an explicit Dispose; the base class is
            // disposed either way.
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
            this.addflow.Size = new System.Drawing.Size(643, 295);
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
            // StretchingLinksPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "StretchingLinksPanel";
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
