/*
 * Builds a demo page whose AddFlow diagram shows where a node places its image. The constructor
 * lays out the designer controls, sets the help label and calls CreateDiagram. CreateDiagram gives
 * the node model a small picture drawn in memory by DrawPicture. It then adds one node per
 * ImagePosition value in a three-column grid, each showing its value's name, and finally a row of
 * text-free nodes through AddImageNode. Selection changes in the diagram go to the main form held
 * in Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the node image demo
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class NodeImagePanel : UserControl
    {
        #region Data
        /// <summary>Control's required designer variable</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The horizontal split puts the diagram in the top panel and the help label in the bottom
        /// one, 380 pixels down.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AddFlow addflow;
        private Label label1;
        #endregion

        #region Construction
        //========================================================================
        /// <summary>
        /// Constructor of NodeImagePanel class
        /// </summary>
        //========================================================================
        public NodeImagePanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            label1.Text = "The first three rows show the nine ImagePosition values, with a 5 pixel ImageMargin and the text on the other side.\nThe last row shows nodes without text and the effect of ImageMargin.";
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
            // With pixels as the page unit, every position and size passed to Node and Caption
            // below is in pixels.
            addflow.PageUnit = GraphicsUnit.Pixel;
            addflow.NodeModel.FillColor = Color.Ivory;
            addflow.NodeModel.DrawColor = Color.Peru;
            // The picture is set only on the node model; no node below assigns an image of its
            // own.
            addflow.NodeModel.Image = DrawPicture();

            // ------ One node per ImagePosition value, three a row, with a 5 pixel ImageMargin.
            // The text names the value and sits on the other side of the node.
            int i = 0;
            foreach (ImagePosition position in Enum.GetValues(typeof(ImagePosition)))
            {
                string name = position.ToString();
                // Column is i % 3 and row is i / 3, with cells 170 pixels apart across and 100
                // down for 150 by 80 nodes. For example, i = 4 gives column 1, row 1, so the node
                // sits at (190, 120).
                Node node = new Node(20 + 170 * (i % 3), 20 + 100 * (i / 3), 150, 80, name, addflow);
                node.ImagePosition = position;
                node.ImageMargin = new Padding(5);
                // The text goes opposite the image: a name starting with Left puts it at
                // RightMiddle, and one starting with Right puts it at LeftMiddle. Of the rest,
                // only CenterBottom moves the text to CenterTop; every other value, CenterMiddle
                // included, shows it at CenterBottom.
                node.TextPosition = name.StartsWith("Left") ? TextPosition.RightMiddle
                    : name.StartsWith("Right") ? TextPosition.LeftMiddle
                    : position == ImagePosition.CenterBottom ? TextPosition.CenterTop : TextPosition.CenterBottom;
                addflow.AddNode(node);
                i++;
            }

            // ------ Nodes without text; the caption above each tells its image settings
            AddImageNode(addflow, 20, ImagePosition.CenterMiddle, 0);
            // The third node differs from the second only by its 15 pixel margin, and the fourth
            // keeps that margin with the image in the opposite corner.
            AddImageNode(addflow, 190, ImagePosition.LeftTop, 0);
            AddImageNode(addflow, 360, ImagePosition.LeftTop, 15);
            AddImageNode(addflow, 530, ImagePosition.RightBottom, 15);
        }
        //========================================================================
        /// <summary>
        /// Adds a node showing only the image, and a caption above it naming the settings
        /// </summary>
        //========================================================================
        private void AddImageNode(AddFlow addflow, float left, ImagePosition position, int margin)
        {
            // The node is created with null text so only the image shows; it sits at y 340, below
            // the grid.
            Node node = new Node(left, 340, 90, 70, null, addflow);
            node.ImagePosition = position;
            node.ImageMargin = new Padding(margin);
            addflow.AddNode(node);
            // Concatenating an enum uses its name, so LeftTop with margin 15 gives "LeftTop,
            // ImageMargin 15".
            string text = position + ", ImageMargin " + margin;
            // The caption spans y 316 to 336, ending 4 pixels above its node. Its 160 pixel width
            // stays inside the 170 pixel spacing between the lefts that CreateDiagram passes.
            addflow.AddCaption(new Caption(left, 316, 160, 20, text, node, addflow));
        }
        //========================================================================
        /// <summary>
        /// Draws the 24 x 24 placeholder picture: a sun over a hill in a blue sky
        /// </summary>
        //========================================================================
        private static Bitmap DrawPicture()
        {
            Bitmap bmp = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.LightSkyBlue, 0, 0, 24, 24);
                g.FillEllipse(Brushes.Gold, 14, 3, 7, 7);
                g.FillPolygon(Brushes.ForestGreen, new Point[] { new Point(0, 24), new Point(9, 11), new Point(24, 24) });
                // A 23 by 23 outline covers pixels 0 to 23, the last row and column of the 24
                // pixel bitmap; a size of 24 would put the right and bottom edges outside it.
                g.DrawRectangle(Pens.SteelBlue, 0, 0, 23, 23);
            }
            return bmp;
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
            // NodeImagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "NodeImagePanel";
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
