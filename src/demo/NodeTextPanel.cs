/*
 * Builds a demo page whose AddFlow diagram shows the placement and look of node text. The
 * constructor lays out the designer controls, sets the help label and calls CreateDiagram.
 * CreateDiagram adds one node per TextPosition value in rows of five, then a row varying
 * TextMargin and a row of fonts and colours. Both AddTextNode overloads end in the four-argument
 * one, which creates and adds the node. Callers then style the returned node after it is already
 * in the diagram. Selection changes go to the main form held in Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the node text demo
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class NodeTextPanel : UserControl
    {
        #region Data
        /// <summary>Control's required designer variable</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The horizontal split keeps the diagram above and the help label below, 380 pixels down.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AddFlow addflow;
        private Label label1;
        #endregion

        #region Construction
        //========================================================================
        /// <summary>
        /// Constructor of NodeTextPanel class
        /// </summary>
        //========================================================================
        public NodeTextPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            label1.Text = "Each node of the first two rows shows its TextPosition value. The third row shows TextMargin; the last row fonts and text colours.";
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
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            // Pixels as the page unit make every coordinate passed to AddTextNode a pixel value.
            addflow.PageUnit = GraphicsUnit.Pixel;
            addflow.NodeModel.FillColor = Color.AliceBlue;
            addflow.NodeModel.DrawColor = Color.SteelBlue;

            // ------ One node per TextPosition value, five a row, each showing its value's name
            int i = 0;
            // Nodes fill a five-column grid: i % 5 picks the column and i / 5 the row, 150 pixels
            // apart across and 90 down. For example, i = 7 lands at (320, 110).
            foreach (TextPosition position in Enum.GetValues(typeof(TextPosition)))
            {
                Node node = AddTextNode(addflow, 20 + 150 * (i % 5), 20 + 90 * (i / 5), 130, position.ToString());
                // Set after AddTextNode has added the node, so each node shows its value's name at
                // that very position.
                node.TextPosition = position;
                i++;
            }

            // ------ TextMargin moves the text away from the edges of the node
            for (int k = 0; k < 3; k++)
            {
                // k = 0, 1, 2 gives margins of 0, 10 and 20 pixels at x 20, 170 and 320, and the
                // text names the margin, for example "TextMargin 20".
                Node node = AddTextNode(addflow, 20 + 150 * k, 210, 130, "TextMargin " + (10 * k));
                // All three nodes use LeftTop and differ only in TextMargin.
                node.TextPosition = TextPosition.LeftTop;
                node.TextMargin = new Padding(10 * k);
            }

            // ------ Fonts and text colours
            AddTextNode(addflow, 20, 310, 200, "Arial 12 bold, red", new Font("Arial", 12, FontStyle.Bold), Color.Red);
            AddTextNode(addflow, 240, 310, 200, "Times New Roman 14 italic, blue", new Font("Times New Roman", 14, FontStyle.Italic), Color.Blue);
            AddTextNode(addflow, 460, 310, 200, "Courier New 10, green", new Font("Courier New", 10), Color.Green);
        }
        //========================================================================
        /// <summary>
        /// Adds a node 70 pixels high showing text
        /// </summary>
        //========================================================================
        private Node AddTextNode(AddFlow addflow, float left, float top, float width, string text)
        {
            // Every node from this helper is 70 pixels high, leaving 20 pixels between grid rows
            // that are 90 apart.
            Node node = new Node(left, top, width, 70, text, addflow);
            addflow.AddNode(node);
            return node;
        }
        //========================================================================
        /// <summary>
        /// Adds a node showing text in a font and a colour
        /// </summary>
        //========================================================================
        private void AddTextNode(AddFlow addflow, float left, float top, float width, string text, Font font, Color color)
        {
            // Size and adding stay in the four-argument overload; font and colour are then applied
            // to the node already in the diagram.
            Node node = AddTextNode(addflow, left, top, width, text);
            node.Font = font;
            node.TextColor = color;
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose also disposes the child controls: the split container, the diagram and
            // the label.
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
            // NodeTextPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "NodeTextPanel";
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
