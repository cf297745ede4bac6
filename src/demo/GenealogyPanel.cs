/*
 * GenealogyPanel builds a four-generation family tree in an AddFlow control when it is
 * constructed. The constructor runs InitializeComponent, which puts addflow above label1 in a
 * horizontal split and forwards selection changes to the Mainform held in Form, then sets the
 * caption and calls CreateDiagram. CreateDiagram creates every person with AddPerson first, and
 * only then calls AddMarriage and AddChild, which place the marriage dots and route the child
 * links from the bounds of nodes already placed. Moving a person therefore moves its dot and links
 * the next time the diagram is built.
 */
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the genealogy demo: a family tree over four generations
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class GenealogyPanel : UserControl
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
        /// Constructor of GenealogyPanel class
        /// </summary>
        //========================================================================
        public GenealogyPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            // Makes the panel fill its parent.
            Dock = DockStyle.Fill;

            // The caption describes the shapes and colours chosen in AddPerson and AddMarriage, so
            // it must change with them.
            label1.Text = "A family tree over four generations: men in blue rectangles, women in pink rounded rectangles.\nA small grey dot stands for each marriage; the links to the children start from it.";
            label1.AutoSize = true;

            // Runs last, after InitializeComponent has created addflow.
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
            // With pixel units, the coordinates given to Node below are read as pixels.
            addflow.PageUnit = GraphicsUnit.Pixel;

            // Family links carry no arrow: a tree of people reads from top to bottom.
            addflow.LinkModel.IsArrowDst = false;
            addflow.LinkModel.DrawColor = Color.DimGray;

            // ------ Persons, one generation a row
            Node john = AddPerson(addflow, 200, 20, "John Carter\n1920 - 1995", true);
            Node mary = AddPerson(addflow, 420, 20, "Mary Hill\n1923 - 2001", false);
            // Row tops are 20, 140, 260 and 380, and each person is 44 high, so rows leave a
            // 76-pixel gap. AddChild's bar, 30 above the child's top, falls inside it: for this
            // row, the bar is at 110, between 64 and 140.
            Node robert = AddPerson(addflow, 80, 140, "Robert Carter\n1948", true);
            Node susan = AddPerson(addflow, 300, 140, "Susan Lee\n1950", false);
            Node anne = AddPerson(addflow, 560, 140, "Anne Carter\n1952", false);
            Node peter = AddPerson(addflow, 80, 260, "Peter Carter\n1975", true);
            Node julia = AddPerson(addflow, 300, 260, "Julia Green\n1977", false);
            Node laura = AddPerson(addflow, 520, 260, "Laura Carter\n1979", false);
            Node tom = AddPerson(addflow, 140, 380, "Tom Carter\n2004", true);
            Node lily = AddPerson(addflow, 320, 380, "Lily Carter\n2007", false);

            // ------ Marriages: a dot halfway between the spouses, the children below it
            Node m1 = AddMarriage(addflow, john, mary);
            // Robert and Anne hang from the same dot, each with its own polyline.
            AddChild(addflow, m1, robert);
            AddChild(addflow, m1, anne);

            // Robert (left 80, width 120, so right edge 200) and Susan (left 300) give a dot
            // centred at x 250, y 140 + 44 / 2 = 162.
            Node m2 = AddMarriage(addflow, robert, susan);
            AddChild(addflow, m2, peter);
            AddChild(addflow, m2, laura);

            Node m3 = AddMarriage(addflow, peter, julia);
            AddChild(addflow, m3, tom);
            AddChild(addflow, m3, lily);
        }
        //========================================================================
        /// <summary>
        /// Adds a person: a blue rectangle for a man, a pink rounded rectangle for a woman
        /// </summary>
        //========================================================================
        private Node AddPerson(AddFlow addflow, float left, float top, string text, bool isMan)
        {
            // Every person is 120 by 44, the size the row spacing and the marriage midpoint above
            // rely on.
            Node node = new Node(left, top, 120, 44, text, addflow);
            node.ShapeFamily = isMan ? ShapeFamily.Rectangle : ShapeFamily.RoundedRectangle;
            node.FillColor = isMan ? Color.LightSteelBlue : Color.MistyRose;
            node.DrawColor = isMan ? Color.SteelBlue : Color.IndianRed;
            addflow.AddNode(node);
            return node;
        }
        //========================================================================
        /// <summary>
        /// Adds the marriage dot halfway between two spouses of the same row and links both
        /// spouses to it
        /// </summary>
        //========================================================================
        private Node AddMarriage(AddFlow addflow, Node husband, Node wife)
        {
            // Takes the midpoint of the gap between the husband's right edge and the wife's left
            // edge, so the husband must stand to the left of the wife. For John (200 + 120 = 320)
            // and Mary (420), x is 370.
            float x = (husband.Bounds.Right + wife.Bounds.Left) / 2;
            // Only the husband's row sets the height, so both spouses are expected on the same
            // row. For John, y is 20 + 22 = 42.
            float y = husband.Bounds.Top + husband.Bounds.Height / 2;
            // Centres the 14 by 14 dot on (x, y) by starting it 7 pixels up and to the left; for
            // John and Mary it spans 363 to 377 across and 35 to 49 down.
            Node dot = new Node(x - 7, y - 7, 14, 14, null, addflow);
            dot.ShapeFamily = ShapeFamily.Ellipse;
            dot.FillColor = Color.DarkGray;
            dot.DrawColor = Color.DimGray;
            addflow.AddNode(dot);
            // Both spouses link to the dot, so the dot ends up with two incoming links and one
            // outgoing link per child.
            addflow.AddLink(new Link(husband, dot, null, addflow));
            addflow.AddLink(new Link(wife, dot, null, addflow));
            return dot;
        }
        //========================================================================
        /// <summary>
        /// Links a marriage dot to a child: down to a bar above the child's row, along it, then
        /// down into the top of the child
        /// </summary>
        //========================================================================
        private void AddChild(AddFlow addflow, Node marriage, Node child)
        {
            // Centre of the marriage dot, so the first leg drops straight down from it: 363 + 7 =
            // 370 for John and Mary.
            float x = marriage.Bounds.Left + marriage.Bounds.Width / 2;
            float bar = child.Bounds.Top - 30;
            Link link = new Link(marriage, child, null, addflow);
            link.LineStyle = LineStyle.Polyline;
            addflow.AddLink(link);
            // Points go in order from the dot's end of the link: first below the dot, then above
            // the child. For John and Mary's dot and Robert, this gives (370, 110), then (140,
            // 110), where 140 is Robert's centre 80 + 60.
            link.AddPoint(new PointF(x, bar));
            link.AddPoint(new PointF(child.Bounds.Left + child.Bounds.Width / 2, bar));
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
            // The base Dispose also disposes child controls, including addflow and label1.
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
            // GenealogyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "GenealogyPanel";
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
