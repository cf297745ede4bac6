using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the cause/effect demo: a fishbone diagram
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class CauseEffectPanel : UserControl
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
        /// Constructor of CauseEffectPanel class
        /// </summary>
        //========================================================================
        public CauseEffectPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            label1.Text = "A cause and effect (fishbone) diagram: the effect at the head, the spine, and one branch per category carrying its causes.";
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
        /// <summary>The categories, top and bottom branch of each spine joint in turn</summary>
        private static readonly string[] categories = { "Staff", "Machines", "Methods", "Measurements", "Materials", "Environment" };
        /// <summary>The causes of each category</summary>
        private static readonly string[][] causes =
        {
            new string[] { "Too few drivers", "New staff not trained" },
            new string[] { "Old trucks", "Printer breakdowns" },
            new string[] { "No order tracking", "Paper forms" },
            new string[] { "No delay statistics", "Wrong weights" },
            new string[] { "Packaging out of stock", "Wrong labels" },
            new string[] { "Traffic jams", "Bad weather" }
        };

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
            addflow.PageUnit = GraphicsUnit.Pixel;
            addflow.LinkModel.DrawColor = Color.Black;

            // ------ The effect, at the head of the fish
            Node effect = new Node(700, 215, 120, 70, "Late delivery", addflow);
            effect.ShapeFamily = ShapeFamily.RoundedRectangle;
            effect.FillColor = Color.LightCoral;
            effect.Font = new Font("Arial", 10, FontStyle.Bold);
            addflow.AddNode(effect);

            // ------ The spine runs along y 250 from the tail to the effect. Links join nodes, so
            // the spine is cut at hidden joints, and two category branches meet it at each joint.
            Node previous = AddJoint(addflow, 40, 250);
            for (int i = 0; i < 3; i++)
            {
                Node joint = AddJoint(addflow, 260 + 200 * i, 250);
                AddBone(addflow, previous, joint, 3).IsArrowDst = false;
                AddBranch(addflow, joint, 2 * i, -1);
                AddBranch(addflow, joint, 2 * i + 1, 1);
                previous = joint;
            }
            AddBone(addflow, previous, effect, 3);
        }
        //========================================================================
        /// <summary>
        /// Adds a category above (side -1) or below (side 1) the spine, its branch to the joint
        /// and its causes, each pointing at a hidden joint on the branch
        /// </summary>
        //========================================================================
        private void AddBranch(AddFlow addflow, Node joint, int index, int side)
        {
            PointF end = new PointF(joint.Bounds.Left + 1, joint.Bounds.Top + 1);
            PointF start = new PointF(end.X - 120, end.Y + side * 170);
            Node category = new Node(start.X - 55, start.Y - 14, 110, 28, categories[index], addflow);
            category.FillColor = Color.LightYellow;
            addflow.AddNode(category);
            AddBone(addflow, category, joint, 2);

            string[] list = causes[index];
            for (int k = 0; k < list.Length; k++)
            {
                // The branch runs from the category's centre to the joint; the causes sit along it.
                float t = 0.35f + 0.3f * k;
                PointF at = new PointF(start.X + t * (end.X - start.X), start.Y + t * (end.Y - start.Y));
                Node cause = new Node(at.X - 150, at.Y - 9, 130, 18, list[k], addflow);
                cause.ShapeFamily = ShapeFamily.Label;
                cause.TextPosition = TextPosition.RightMiddle;
                addflow.AddNode(cause);
                AddBone(addflow, cause, AddJoint(addflow, at.X, at.Y), 1);
            }
        }
        //========================================================================
        /// <summary>
        /// Adds an invisible, unselectable node centred on a point, for bones to end at
        /// </summary>
        //========================================================================
        private Node AddJoint(AddFlow addflow, float x, float y)
        {
            Node joint = new Node(x - 1, y - 1, 2, 2, null, addflow);
            joint.ShapeFamily = ShapeFamily.Label;
            joint.IsSelectable = false;
            addflow.AddNode(joint);
            return joint;
        }
        //========================================================================
        /// <summary>
        /// Adds a bone of the given thickness
        /// </summary>
        //========================================================================
        private Link AddBone(AddFlow addflow, Node org, Node dst, float thickness)
        {
            Link link = new Link(org, dst, null, addflow);
            link.Thickness = thickness;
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
            // CauseEffectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CauseEffectPanel";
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
