/*
 * Lays out a gallery of node shapes in two blocks. The first block has one node per value of the
 * ShapeFamily enumeration; below it, the second has one node per value of NodeShapeStyle, whose
 * outline is a GraphicsPath from PredefinedGeometry.GetNodePath. AddShape places each node in a
 * grid by its index, adds it and returns it, so the caller sets the shape on a node already in the
 * diagram. Selection changes in the diagram go to the main form held in Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Geometries;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the node shapes demo
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class ShapesPanel : UserControl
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
        /// Constructor of ShapesPanel class
        /// </summary>
        //========================================================================
        public ShapesPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            // The \n splits the text into two lines; with AutoSize the label grows to fit them
            // inside the bottom panel.
            label1.Text = "The first block shows one node per ShapeFamily value; the second one node per NodeShapeStyle,\nits GraphicsPath made by PredefinedGeometry.GetNodePath. Each node shows the name of its shape.";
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
            // Docking to Fill replaces the 643 by 295 size set in InitializeComponent, so the
            // diagram takes the whole top panel of the split container, 380 of its 450 pixels.
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = GraphicsUnit.Pixel;
            addflow.NodeModel.FillColor = Color.LightCyan;
            addflow.NodeModel.DrawColor = Color.Teal;

            // ------ One node per ShapeFamily value
            addflow.AddCaption(new Caption(20, 10, 300, 20, "ShapeFamily", null, addflow));
            // i is the position within the current block. It is reset to 0 before the second block
            // so that both grids start at their own top-left cell.
            int i = 0;
            // Enum.GetValues returns the values sorted by numeric value, so the nodes follow that
            // order, and each node's text is the enum name from ToString.
            foreach (ShapeFamily family in Enum.GetValues(typeof(ShapeFamily)))
            {
                AddShape(addflow, 40, i++, family.ToString()).ShapeFamily = family;
            }

            // ------ One node per NodeShapeStyle: its GraphicsPath comes from PredefinedGeometry
            addflow.AddCaption(new Caption(20, 220, 300, 20, "PredefinedGeometry.GetNodePath(NodeShapeStyle)", null, addflow));
            i = 0;
            foreach (NodeShapeStyle style in Enum.GetValues(typeof(NodeShapeStyle)))
            {
                AddShape(addflow, 250, i++, style.ToString()).GraphicsPath = PredefinedGeometry.GetNodePath(style);
            }
        }
        //========================================================================
        /// <summary>
        /// Adds the index-th node of a block of rows of eight starting at top, labelled with a
        /// name
        /// </summary>
        //========================================================================
        private Node AddShape(AddFlow addflow, float top, int index, string name)
        {
            // Cells are 125 wide for 110-wide nodes and 85 high for 60-high nodes, eight per row.
            // For example, index 9 with top 40 gives column 1, row 1, so the node lands at (145,
            // 125).
            Node node = new Node(20 + 125 * (index % 8), top + 85 * (index / 8), 110, 60, name, addflow);
            addflow.AddNode(node);
            return node;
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
            // The contained components are released only when disposing is true, that is, when
            // called from Dispose rather than a finalizer; base.Dispose runs in both cases.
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
            // ShapesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ShapesPanel";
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
