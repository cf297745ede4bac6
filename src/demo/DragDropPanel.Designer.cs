using Norritia.Flow;
using Norritia.Geometries;
using System.Windows.Forms;
using System.Drawing;


namespace demo
{
    public class DragDropPanel : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer1;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel;
        
        private SplitContainer splitContainer2;
        private AddFlow addflow;
        private TreeView treeView1;


        /// <summary>
        /// Creates a new instance of the DragDropPanel class.
        /// </summary>
        public DragDropPanel() {
            InitializeComponent();

            splitContainer2.Dock = DockStyle.Fill;
            Dock = DockStyle.Fill;

/////////////// panel1, top panel
            label1.Text = "Drag an item from the list at the left to the AddFlow control at the right.";
            label1.AutoSize = true;

            treeView1.Dock = DockStyle.Fill;
            treeView1.BackColor = Color.LightYellow;
            treeView1.ItemDrag += TreeView1_ItemDrag;

            treeView1.Nodes.Add("label1");
            treeView1.Nodes.Add("node2");
            treeView1.Nodes.Add("node3");

/////////////// panel2, the AddFlow control
            CreateDiagram(addflow);

            
        }


        /// <summary>
        /// Returns the AddFlow control in this user control.
        /// </summary>
        public AddFlow AddFlow {
            get {
                return addflow;
            }
        }

        /// <summary>
        /// Represents the main form.
        /// </summary>
        public Form Form { set; get; }


        /// <summary>
        /// Configures an input AddFlow at design time.
        /// </summary>
        /// <param name="addflow">The AddFlow control to be configured.</param>
        void CreateDiagram(AddFlow addflow) {
            addflow.Dock = DockStyle.Fill;
            addflow.BackColor = SystemColors.Window;
            addflow.AllowDrop = true;
            addflow.CanDragScroll = false;
            addflow.AutoScroll = true;
            addflow.PageUnit = GraphicsUnit.Point;
            addflow.NodeModel.FillColor = Color.LimeGreen;
            addflow.NodeModel.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Document);
        } //CreateDiagram()
        

        /// <summary>
        /// Handles the AddFlow's event which indicates that one or more items change their selection state.
        /// </summary>
        /// <param name="sender">The related AddFlow object that fired the event.</param>
        /// <param name="e">AddFlow event data.</param>
        void addflow_SelectionChange(object sender, SelectionChangeArgs e) {
            var form = Form as Mainform;
            form.SelectionChangeHandle(sender as AddFlow);
        } //addflow_SelectionChange()
        


        void TreeView1_ItemDrag(object sender, ItemDragEventArgs e) {
            addflow.DoDragDrop(e.Item, DragDropEffects.Move);
        } //TreeView1_ItemDrag()



        void addflow_DragEnter(object sender, DragEventArgs e) {
            var tn = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
            if (tn != null) {
                e.Effect = DragDropEffects.Move;
            }
        } //addflow_DragEnter()


        void addflow_DragDrop(object sender, DragEventArgs e) {
            var tn = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
            if (tn != null) {
                var pt = addflow.PointToClient(new Point(e.X, e.Y));

                // Convert to AddFlow's coordinate system
                var outpt = addflow.PointToAddFlow(pt);

                // Create a new node
                var n = new Node(outpt.X, outpt.Y, 40, 40, tn.Text, addflow);

                addflow.AddNode(n);
            }
        } //addflow_DragDrop()


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        void InitializeComponent() {
            splitContainer1 = new SplitContainer();
            splitContainer2 = new SplitContainer();
            treeView1 = new TreeView();
            addflow = new AddFlow();
            label1 = new Label();
            tableLayoutPanel = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(splitContainer2);
            splitContainer1.Panel2.Controls.Add(label1);
            splitContainer1.Panel2.Controls.Add(tableLayoutPanel);
            splitContainer1.Size = new Size(800, 450);
            splitContainer1.SplitterDistance = 390;
            splitContainer1.TabIndex = 7;
            // 
            // splitContainer2
            // 
            splitContainer2.Location = new Point(32, 23);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(treeView1);
            splitContainer2.Panel2.Controls.Add(addflow);
            splitContainer2.Size = new Size(581, 283);
            splitContainer2.SplitterDistance = 200;
            splitContainer2.TabIndex = 1;
            // 
            // treeView1
            // 
            treeView1.Location = new Point(14, 15);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(129, 118);
            treeView1.TabIndex = 0;
            // 
            // addflow
            // 
            addflow.Location = new Point(19, 15);
            addflow.Name = "addflow";
            addflow.PinColor1 = Color.White;
            addflow.PinColor2 = Color.DarkGray;
            addflow.PinDrawColor = Color.DarkGray;
            addflow.Size = new Size(323, 223);
            addflow.TabIndex = 2;
            addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);
            addflow.DragDrop += new DragEventHandler(addflow_DragDrop);
            addflow.DragEnter += new DragEventHandler(addflow_DragEnter);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(35, 13);
            label1.TabIndex = 1;
            label1.Text = "label1";
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.ColumnCount = 8;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
            tableLayoutPanel.Location = new Point(3, 26);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel.Size = new Size(794, 30);
            tableLayoutPanel.TabIndex = 0;
            // 
            // DragDropPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "DragDropPanel";
            Size = new Size(800, 450);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ResumeLayout(false);
        }


    }//class
}
