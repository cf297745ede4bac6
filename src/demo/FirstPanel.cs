/*
 * Shows a flow diagram above a caption label and draws three plain nodes, three links and a title
 * caption, without setting any style on them. The constructor runs the designer setup, sets the
 * label text and builds the diagram with CreateDiagram3. CreateDiagram3 goes through the AddNode,
 * AddLink and AddCaption helpers, each of which builds an item for the given control, adds it and
 * returns it so later calls can refer to it. CreateDiagram builds every item first and adds them
 * afterwards, and CreateDiagram2 adds each node at once and reads the nodes back from Items to
 * link them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Geometries;

namespace demo
{
    public class FirstPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Norritia.Flow.AddFlow addflow;
        private System.Windows.Forms.Label label1;

        public FirstPanel()
        {
            // Creates addflow and label1, so it has to run before anything uses them.
            InitializeComponent();

            this.Dock = DockStyle.Fill;

            label1.Text = "Our first diagram";
            label1.AutoSize = true;

            CreateDiagram3(addflow);
        }

        public AddFlow AddFlow
        {
            get { return addflow; }
        }

        /// <summary>
        /// The host assigns this; the selection handler casts it to Mainform.
        /// </summary>
        public Form Form
        {
            get;
            set;
        }

        /// <summary>
        /// Hands the AddFlow that raised the event to the form; e is not read.
        /// </summary>
        private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
        {
            (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
        }

        private void CreateDiagram(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            // With pixel units the coordinates below are pixels, so node2 spans x 280 to 380 and y
            // 160 to 240.
            addflow.PageUnit = System.Drawing.GraphicsUnit.Pixel;

            // Creates three nodes
            Node node1 = new Node(50.0f, 50.0f, 80.0f, 80.0f, "First node", addflow);
            Node node2 = new Node(280.0f, 160.0f, 100.0f, 80.0f, "Second node", addflow);
            Node node3 = new Node(50.0f, 210.0f, 80.0f, 80.0f, "Third node", addflow);

            // Creates three links : one link from 'node1' to 'node2',
            // an auto link on 'node2' and one link from 'node2' to 'node3'
            Link link1 = new Link(node1, node2, "link 1", addflow);
            // node2 is both origin and destination, so this link loops on one node.
            Link link2 = new Link(node2, node2, "link 2", addflow);
            Link link3 = new Link(node2, node3, "link 3", addflow);

            // Creates a caption with the title (in fact this is a caption
            // with no owner specified)
            Caption caption = new Caption(200.0f, 30.0f, 100.0f, 20.0f,
                "Our first diagram", null, addflow);

            // These calls add the items built above to the control, nodes before the links between
            // them.
            addflow.AddNode(node1);
            addflow.AddNode(node2);
            addflow.AddNode(node3);

            addflow.AddLink(link1);
            addflow.AddLink(link2);
            addflow.AddLink(link3);

            addflow.AddCaption(caption);
        }

        private void CreateDiagram2(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = System.Drawing.GraphicsUnit.Pixel;

            // Creates three nodes
            addflow.AddNode(new Node(50.0f, 50.0f, 80.0f, 80.0f, "First node", addflow));
            addflow.AddNode(new Node(280.0f, 160.0f, 100.0f, 80.0f, "Second node", addflow));
            addflow.AddNode(new Node(50.0f, 210.0f, 80.0f, 80.0f, "Third node", addflow));

            // Gets an array of nodes
            Node[] nodes = addflow.Items.OfType<Node>().ToArray();

            // Creates three links : one link from 'node1' to 'node2',
            // an auto link on 'node2' and one link from 'node2' to 'node3'
            addflow.AddLink(new Link(nodes[0], nodes[1], "link 1", addflow));
            addflow.AddLink(new Link(nodes[1], nodes[1], "link 2", addflow));
            addflow.AddLink(new Link(nodes[1], nodes[2], "link 3", addflow));

            // Creates a caption with the title (in fact this is a caption
            // with no owner specified)
            addflow.AddCaption(new Caption(200.0f, 30.0f, 100.0f, 20.0f,
                "Our first diagram", null, addflow));
        }

        private void CreateDiagram3(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = System.Drawing.GraphicsUnit.Pixel;

            // Creates three nodes
            Node node1 = AddNode(addflow, 50.0f, 50.0f, 80.0f, 80.0f, "First node");
            Node node2 = AddNode(addflow, 280.0f, 160.0f, 100.0f, 80.0f, "Second node");
            Node node3 = AddNode(addflow, 50.0f, 210.0f, 80.0f, 80.0f, "Third node");

            // Creates three links : one link from 'node1' to 'node2',
            // an auto link on 'node2' and one link from 'node2' to 'node3'
            AddLink(addflow, node1, node2, "link 1");
            AddLink(addflow, node2, node2, "link 2");
            AddLink(addflow, node2, node3, "link 3");

            // Creates a caption with the title (in fact this is a caption
            // with no owner specified)
            AddCaption(addflow, 200.0f, 30.0f, 100.0f, 20.0f,
                "Our first diagram", null);
        }

        /// <summary>
        /// Builds a node from left, top, width and height, e.g. 50, 50, 80, 80 gives a square from
        /// (50, 50) to (130, 130), adds it to addflow and returns it.
        /// </summary>
        private Node AddNode(
            AddFlow addflow,
            float left,
            float top,
            float width,
            float height,
            string text)
        {
            // Creates a node
            Node node = new Node(left, top, width, height, text, addflow);

            // Adds the node in the owner
            addflow.AddNode(node);

            return node;
        }

        /// <summary>
        /// Origin and destination may be the same node, as for link 2; the link is added to addflow
        /// before it is returned.
        /// </summary>
        private Link AddLink(
            AddFlow addflow,
            Node origin,
            Node destination,
            string text)
        {
            // Creates a link
            Link link = new Link(origin, destination, text, addflow);

            // Adds the link in the owner
            addflow.AddLink(link);

            return link;
        }

        /// <summary>
        /// owner is passed straight to the Caption constructor; CreateDiagram3 passes null.
        /// </summary>
        private Caption AddCaption(
            AddFlow addflow,
            float left,
            float top,
            float width,
            float height,
            string text,
            Item owner)
        {
            // Creates a caption
            Caption caption = new Caption(left, top, width, height,
                text, owner, addflow);

            // Adds the caption in the owner
            addflow.AddCaption(caption);

            return caption;
        }

        protected override void Dispose(bool disposing)
        {
            // With components null only base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the three controls are set up and resumed at the end; the
        /// diagram takes the top 380 of 450 pixels and the label the strip below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstPanel));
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
            this.splitContainer1.TabIndex = 1;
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
            // FirstPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FirstPanel";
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
