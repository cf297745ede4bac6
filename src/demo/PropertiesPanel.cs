/*
 * Shows a flow diagram above a caption label and draws three nodes, three links and a title
 * caption, each styled through its own properties. Every node gets the same fill and shadow and
 * every link the same draw colour and back mode, set one item at a time, while shape, line style
 * and arrow differ. The constructor runs the designer setup, which creates the controls and wires
 * the selection handler, then sets the label text and builds the diagram. Selection changes go to
 * the Mainform stored in Form.
 */
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Geometries;

namespace demo
{
    public class PropertiesPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Norritia.Flow.AddFlow addflow;
        private System.Windows.Forms.Label label1;

        public PropertiesPanel()
        {
            // Creates addflow and label1 before the lines below use them.
            InitializeComponent();

            this.Dock = DockStyle.Fill;

            label1.Text = "Node and link properties";
            label1.AutoSize = true;

            CreateDiagram(addflow);
        }

        public AddFlow AddFlow { get { return addflow; } }

        /// <summary>
        /// The host must set this to a Mainform; the selection handler casts it.
        /// </summary>
        public Form Form { get; set; }

        private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
        {
            (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
        }

        private void CreateDiagram(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            // With pixel units the coordinates below are pixels; node3, for example, spans y 210
            // to 290.
            addflow.PageUnit = System.Drawing.GraphicsUnit.Pixel;

            // Creates three nodes
            Node node1 = new Node(50.0f, 50.0f, 80.0f, 80.0f, "First node", addflow);
            // Fill and shadow are repeated on each node, so changing the common style means
            // editing all three.
            node1.FillColor = System.Drawing.Color.LightYellow;
            node1.ShadowStyle = ShadowStyle.RightBottom;

            Node node2 = new Node(280.0f, 160.0f, 100.0f, 80.0f, "Second node", addflow);
            node2.FillColor = System.Drawing.Color.LightYellow;
            node2.ShadowStyle = ShadowStyle.RightBottom;
            node2.ShapeFamily = ShapeFamily.Ellipse;

            Node node3 = new Node(50.0f, 210.0f, 80.0f, 80.0f, "Third node", addflow);
            node3.FillColor = System.Drawing.Color.LightYellow;
            node3.ShadowStyle = ShadowStyle.RightBottom;
            node3.ShapeFamily = ShapeFamily.Ellipse;
            node3.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Document, ShapeOrientation.so_0);

            // Creates three links : one link from 'node1' to 'node2',
            // an auto link on 'node2' and one link from 'node2' to 'node3'
            Link link1 = new Link(node1, node2, "link 1", addflow);
            link1.DrawColor = System.Drawing.Color.Blue;
            link1.BackMode = BackMode.Transparent;

            Link link2 = new Link(node2, node2, "link 2", addflow);
            link2.DrawColor = System.Drawing.Color.Blue;
            link2.BackMode = BackMode.Transparent;
            link2.LineStyle = LineStyle.Bezier;
            link2.TextColor = System.Drawing.Color.Red;
            // Only link2, which loops on node2, gets a Bezier line, red text and a destination
            // arrow.
            link2.ArrowDst = PredefinedGeometry.GetLinkArrowStyle(LinkArrowStyle.Arrow, 10.0f, 14.0f);

            Link link3 = new Link(node2, node3, "link 3", addflow);
            link3.DrawColor = System.Drawing.Color.Blue;
            link3.BackMode = BackMode.Transparent;
            link3.LineStyle = LineStyle.VH;

            // Creates a caption with the title (in fact this is a caption
            // with no owner specified)
            Caption caption = new Caption(200.0f, 30.0f, 220.0f, 20.0f,
                "Node and link properties", null, addflow);
            caption.TextColor = System.Drawing.Color.Blue;
            caption.DrawColor = System.Drawing.Color.Transparent;
            caption.Font = new System.Drawing.Font("Calibri", 14);

            // Items are added only after all their properties are set, nodes before links.
            addflow.AddNode(node1);
            addflow.AddNode(node2);
            addflow.AddNode(node3);

            addflow.AddLink(link1);
            addflow.AddLink(link2);
            addflow.AddLink(link3);

            addflow.AddCaption(caption);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until all three controls are set up; the diagram takes the top
        /// 380 of 450 pixels and the label the strip below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesPanel));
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
            this.splitContainer1.Panel1.Controls.Add(this.addflow);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 2;
            // 
            // addflow
            // 
            this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.HandleColor2 = System.Drawing.Color.Lime;
            this.addflow.LinkSelectionAreaWidth = 6F;
            this.addflow.Location = new System.Drawing.Point(0, 0);
            this.addflow.Name = "addflow";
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
            this.label1.Size = new System.Drawing.Size(46, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // PropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PropertiesPanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
