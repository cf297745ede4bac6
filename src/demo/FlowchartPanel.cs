/*
 * Builds a fixed flowchart in an AddFlow diagram control that sits in the upper pane of a
 * horizontal split, with an explanatory label in the lower pane. The constructor runs the designer
 * setup first, which creates the child controls, and then CreateDiagram. CreateDiagram sets grid,
 * node and link defaults before adding any node, so each node and link picks up those defaults. It
 * adds eight nodes, eight links and a title inside one BeginUpdate/EndUpdate batch. Selection
 * changes in the diagram are forwarded to the hosting Mainform held in Form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;
using Norritia.Geometries;

namespace demo
{
    //This panel contains an AddFlow control to show a flow chart diagram
    public class FlowchartPanel : UserControl
    {
        /// <summary>
        /// Builds the child controls, fills the parent, replaces the placeholder label text and
        /// then draws the diagram.
        /// </summary>
        public FlowchartPanel()
        {
            // Must run first, because it creates label1 and addflow, which the following lines
            // use.
            InitializeComponent();
            Dock = DockStyle.Fill;
            // Overwrites the "label1" placeholder that InitializeComponent assigns.
            this.label1.Text = ("In this diagram, each node has 4 pins and the links are orthogonal.");
            this.label1.AutoSize = true;
            CreateDiagram(this.addflow);
        }

        /// <summary>
        /// Read-only access to the diagram control that this panel creates and fills.
        /// </summary>
        public AddFlow AddFlow
        {
            get
            {
                return this.addflow;
            }
        }

        /// <summary>
        /// Must be set to a Mainform before the user changes the selection, because
        /// addflow_SelectionChange casts it and calls into it without a null check.
        /// </summary>
        public Form Form { set; get; }

        //create simple addflow
        void CreateDiagram(AddFlow addflow)
        {
            //set control properties
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            //setup diagram
            addflow.PageUnit = GraphicsUnit.Point;
            addflow.GridDraw = true;
            // With snapping on a 20 by 20 grid, every node position and size below is a multiple
            // of 20, so the nodes already lie on grid lines.
            addflow.GridSnap = true;
            addflow.GridStyle = GridStyle.Lines;
            addflow.GridColor = Color.Silver;
            addflow.GridSize = new Size(20, 20);
            addflow.CanShowJumps = true;
            //handle selection changed event
            addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);
            //setup default style for nodes
            addflow.NodeModel.GradientMode = LinearGradientMode.Horizontal;
            // These settings go on NodeModel, and they come before any Node is created so that
            // each node gets them.
            addflow.NodeModel.FillColor = Color.White;
            //setup shadow for all nodes
            addflow.NodeModel.ShadowStyle = ShadowStyle.Ground;
            addflow.NodeModel.ShadowColor = Color.Silver;
            addflow.NodeModel.ShadowSize = new Size(4, 4);
            //create four pins for each node
            List<PointF> pins = new List<PointF>();
            // Pin indexes follow list order: 0 is (0,50), 1 is (50,0), 2 is (100,50) and 3 is
            // (50,100). The integer Points are implicitly converted to PointF.
            pins.Add(new Point(0, 50));
            pins.Add(new Point(50, 0));
            pins.Add(new Point(100, 50));
            pins.Add(new Point(50, 100));
            // Each node created later gets these four pins, and AddLink's pinOrgIndex and
            // pinDstIndex select among them.
            addflow.NodeModel.Pins = pins;
            //setup link propeties
            addflow.LinkModel.RoundedCornerSize = 6;
            // Like the node defaults, these link settings must be in place before the links are
            // created at the end of CreateDiagram.
            addflow.LinkModel.BackMode = BackMode.Opaque;
            //orthogonal view
            addflow.LinkModel.LineStyle = LineStyle.Orthogonal;
            //setup arrow end
            addflow.LinkModel.ArrowDst = PredefinedGeometry.GetLinkArrowStyle(LinkArrowStyle.Arrow2, 12, 8);
            //Create all nodes and links of the diagram
            addflow.BeginUpdate();
            //create first node
            Node node1 = new Node(100, 20, 180, 60, "Timer1:" + Environment.NewLine + "called(every)" + Environment.NewLine + "2 seconds)", addflow);
            //set node shape
            node1.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.PredefinedProcess);
            //Set rectangle gradient backcolor style
            node1.GradientColor = Color.Orange;
            //add node to diagram
            addflow.AddNode(node1);
            
            //create second node
            Node node2 = new Node(120, 120, 140, 60, "Timer1" + Environment.NewLine + "= true ?", addflow);
            //set node shape
            node2.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Losange);
            //Set rectangle gradient backcolor style
            node2.GradientColor = Color.Yellow;            
            //add node to diagram
            addflow.AddNode(node2);
            //create third node
            Node node3 = new Node(100, 220, 180, 80, "Check if a" + Environment.NewLine + "previous(encoding)" + Environment.NewLine + "session failed", addflow);
            //set node shape
            node3.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Losange);
            //Set rectangle gradient backcolor style
            node3.GradientColor = Color.Yellow;
            //add node to diagram
            addflow.AddNode(node3);
            //create fourth node
            Node node4 = new Node(100, 360, 180, 80, "Check if newly" + Environment.NewLine + "updated files", addflow);
            //set node shape
            node4.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Losange);
            //Set rectangle gradient backcolor style
            node4.GradientColor = Color.Yellow;
            //add node to diagram
            addflow.AddNode(node4);
            //create fiveth node
            Node node5 = new Node(100, 480, 180, 80, "", addflow);
            //set text
            node5.Text = "Encoding" + Environment.NewLine + "Step1" + Environment.NewLine + "..." + Environment.NewLine + "Step5";
            //set shape
            node5.ShapeFamily = ShapeFamily.RoundedRectangle;
            //Set rectangle gradient backcolor style
            node5.GradientColor = Color.Green;
            //add node to diagram
            addflow.AddNode(node5);

            //create exit nodes
            Node node6 = new Node(400, 160, 140, 60, "Exit Timer1", addflow);
            //set node shape
            node6.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Termination);
            // Set rectangle gradient backcolor style
            node6.GradientColor = Color.Gray;
            //add node to diagram
            addflow.AddNode(node6);
            // Same top (360) and height (80) as node4, so the link from node4's pin 2 to this
            // node's pin 0 runs between nodes on the same row.
            Node node7 = new Node(400, 360, 140, 80, "Exit Timer1", addflow);
            //set node shape
            node7.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Termination);
            // Set rectangle gradient backcolor style
            node7.GradientColor = Color.Gray;
            //add node to diagram
            addflow.AddNode(node7);
            // Sits below node5 in the main column and ends the chain of links that go from pin 3
            // to pin 1.
            Node node8 = new Node(120, 600, 140, 60, "Exit Timer1", addflow);
            //set node shape
            node8.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Termination);
            //Set rectangle gradient backcolor style
            node8.GradientColor = Color.Gray;
            //add node to diagram
            addflow.AddNode(node8);


            // Pin 3 of the source joins pin 1 of the target, which chains the main column from
            // node1 down to node8.
            AddLink(addflow, node1, node2, 3, 1, "");
            AddLink(addflow, node2, node3, 3, 1, "no");
            AddLink(addflow, node3, node4, 3, 1, "no");
            AddLink(addflow, node4, node5, 3, 1, "yes");
            AddLink(addflow, node5, node8, 3, 1, "");
            // Side exits use pin 2 of the decision node and pin 0 of the terminator.
            AddLink(addflow, node2, node6, 2, 0, "yes");
            AddLink(addflow, node4, node7, 2, 0, "no");
            // Starts at pin 0 and ends at pin 0 of the two nodes, so the route needs bend points
            // placed to the left of the column.
            Link l = AddLink(addflow, node3, node5, 0, 0, "yes");
            // The 260 is node3's top of 220 plus half its height of 80, and the 520 is node5's top
            // of 480 plus half its height of 80. At x=20, both bends lie left of the nodes, which
            // start at x=100.
            l.SetPoint(new PointF(20, 260), 1);
            l.SetPoint(new PointF(20, 520), 2);
            //create title
            Caption title = new Caption(320, 20, 200, 20, "Encoding Application Flowchart", null, addflow);
            //make it transparent
            title.DrawColor = Color.Transparent;
            //change default font
            title.TextColor = Color.Blue;
            // Uses GraphicsUnit.World, unlike the point-based designer fonts.
            title.Font = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.World, (byte)0);
            //add caption to diagram
            addflow.AddCaption(title);

            // Closes the batch opened before node1 was created. Every node, link and caption above
            // is added inside it.
            addflow.EndUpdate();
        }

        //create a link and add it
        Link AddLink(AddFlow addflow, Node org, Node dst, int pinOrgIndex, int pinDstIndex, string text)
        {
            //create link
            Link link = new Link(org, dst, pinOrgIndex, pinDstIndex, text, addflow);
            //add link to list
            addflow.AddLink(link);
            // The link is returned so that callers can adjust it after adding, as done for the
            // node3 to node5 bends.
            return link;
        }

        /// <summary>
        /// Passes the AddFlow control that raised the event to the Mainform. If Form is null or not
        /// a Mainform, the call throws.
        /// </summary>
        void addflow_SelectionChange(object sender, Norritia.Flow.SelectionChangeArgs e)
        {
            // Selection condition has changed.
            (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when the finalizer calls
            // with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base WinForms Dispose also disposes the child controls, including the split
            // container and the diagram inside it.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlowchartPanel));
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
            this.splitContainer1.Size = new System.Drawing.Size(810, 450);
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
            // FlowchartPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FlowchartPanel";
            this.Size = new System.Drawing.Size(810, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Read only in Dispose, which checks it for null first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Created in InitializeComponent, filled by CreateDiagram and exposed through the AddFlow
        /// property.
        /// </summary>
        private AddFlow addflow;
        private Label label1;
    }
}
