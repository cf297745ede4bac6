/*
 * Builds a demo panel that shows an AddFlow diagram of 19 square nodes joined by 18 links, above a
 * row of inputs that lay the diagram out again when the button is clicked. The constructor runs
 * InitializeComponent first to create every child control, then fills the three text boxes with
 * default values, then builds the diagram. buttonLayout_Click reads those text boxes and the
 * Animate check box and passes them to LayoutFlow.SymmetricLayout, wrapped in a TaskManager
 * BeginAction/EndAction pair. Selection changes in the diagram are forwarded to the Form property,
 * which must hold a Mainform by then.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;

namespace demo
{
    //================================================================================
	/// <summary>
	/// Panel for the symmetric layout demo
	/// </summary>
	/// <example>Panel places on a <see cref="UserControl"/></example>
	//================================================================================
	public class ForceDirectedPanel : UserControl
	{
        #region Data
        /// <summary>Control's required designer variable</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-created controls; each is null until InitializeComponent assigns it.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private Label label1;
        /// <summary>
        /// The diagram control used by CreateDiagram, the layout handler and the AddFlow property.
        /// </summary>
        private AddFlow addflow;
        private Button buttonLayout;
        private Label label2;
        private Label label4;
        private TextBox textBoxXMargin;
        private TextBox textBoxYMargin;
        private TextBox textBoxVertexDistance;
        private CheckBox checkBoxAnimate;
        #endregion

        #region Construction
        //========================================================================
        /// <summary>
        /// Constructor of ForceDirectedPanel class
        /// </summary>
        //========================================================================
        public ForceDirectedPanel()
		{
			// Must run first, because the text boxes and addflow used below are created here.
			InitializeComponent();
			Dock = DockStyle.Fill;

			// Default parameters read on each layout click; untouched, a click passes x and y
			// margins of 20 and a vertex distance of 50.
			textBoxXMargin.Text = "20";
			textBoxYMargin.Text = "20";
			textBoxVertexDistance.Text = "50";

			CreateDiagram(addflow);
		}
        #endregion

        #region Public data access
        /// <summary>Gets the addflow</summary>
        public AddFlow AddFlow { get { return addflow; } }
		/// <summary>Gets or sets track form</summary>
		public Form Form{ get; set; }
        #endregion

        #region HandleSelection
        //========================================================================
        /// <summary>
        /// Method to create diagram
        /// </summary>
		/// <param name="addflow">Control AddFlow</param>
        //========================================================================
        private void CreateDiagram(AddFlow addflow)
		{
            // ------ AddFlow default settings
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;
			addflow.PageUnit = GraphicsUnit.Point;

			// Grid settings
			addflow.GridDraw = false;
			addflow.GridSize = new Size(20, 20);

			// Pin appearance
			addflow.PinDrawColor = Color.Blue;

			// Handle selection
			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

            // Define node's appearance
			addflow.NodeModel.FillColor = Color.ForestGreen;
			addflow.NodeModel.GradientColor = Color.White;
            addflow.NodeModel.GradientMode = LinearGradientMode.Horizontal;
			addflow.NodeModel.ShapeFamily = ShapeFamily.RectangularArea;

			// Links without destination arrow
			addflow.LinkModel.IsArrowDst = false;
			// Create the diagram
			AddNode(addflow, 62, 129, 30, 30, "a");
			// The links below pick nodes by their position in this sequence, so reordering these
			// calls changes which nodes are joined.
			AddNode(addflow, 63, 185, 30, 30, "b");
			AddNode(addflow, 25, 279, 30, 30, "c");
			AddNode(addflow, 17, 217, 30, 30, "d");
			AddNode(addflow, 94, 188, 30, 30, "e");
			AddNode(addflow, 125, 250, 30, 30, "f");
			AddNode(addflow, 187, 203, 30, 30, "g");
			AddNode(addflow, 207, 141, 30, 30, "h");
			AddNode(addflow, 73, 307, 30, 30, "i");
			AddNode(addflow, 102, 342, 30, 30, "j");
			AddNode(addflow, 311, 217, 30, 30, "k");
			AddNode(addflow, 303, 264, 30, 30, "l");
			AddNode(addflow, 332, 172, 30, 30, "m");
			AddNode(addflow, 316, 82, 30, 30, "n");
			AddNode(addflow, 287, 45, 30, 30, "o");
			AddNode(addflow, 155, 121, 30, 30, "p");
			AddNode(addflow, 94, 105, 30, 30, "q");
			AddNode(addflow, 40, 74, 30, 30, "r");
			AddNode(addflow, 47, 25, 30, 30, "s");

            // we create an array of Node from addflow...
			Node[] nodeArray = addflow.Items.OfType<Node>().ToArray();

            // ...and add some links
			AddLink(addflow, nodeArray[16], nodeArray[4]);
			// The 18 links join all 19 nodes without a cycle, forming one tree; q (index 16) links
			// to e (4) and p (15), which carry the two branches.
			AddLink(addflow, nodeArray[16], nodeArray[15]);
			AddLink(addflow, nodeArray[15], nodeArray[7]);
			AddLink(addflow, nodeArray[15], nodeArray[5]);
			AddLink(addflow, nodeArray[15], nodeArray[13]);
			AddLink(addflow, nodeArray[13], nodeArray[14]);
			AddLink(addflow, nodeArray[7], nodeArray[12]);
			AddLink(addflow, nodeArray[4], nodeArray[18]);
			AddLink(addflow, nodeArray[18], nodeArray[17]);
			AddLink(addflow, nodeArray[2], nodeArray[1]);
			AddLink(addflow, nodeArray[4], nodeArray[2]);
			AddLink(addflow, nodeArray[4], nodeArray[0]);
			AddLink(addflow, nodeArray[0], nodeArray[3]);
			AddLink(addflow, nodeArray[4], nodeArray[8]);
			AddLink(addflow, nodeArray[8], nodeArray[9]);
			AddLink(addflow, nodeArray[5], nodeArray[6]);
			AddLink(addflow, nodeArray[15], nodeArray[11]);
			AddLink(addflow, nodeArray[11], nodeArray[10]);
		}
        //========================================================================
        /// <summary>
        /// Method to add node
        /// </summary>
        //========================================================================
        private Node AddNode(AddFlow addflow,
								float left, float top,
								float width, float height,
								string text)
		{
			// The Node gets addflow in its constructor and is then added to it explicitly;
			// CreateDiagram ignores the returned node.
			Node node = new Node(left, top, width, height, text, addflow);
			addflow.AddNode(node);
			return node;
		}
        //========================================================================
        /// <summary>
        /// Method to add link
        /// </summary>
        //========================================================================
        private Link AddLink(AddFlow addflow, Node org, Node dst)
		{
			// null is passed as the link text, so these links carry no label.
			Link link = new Link(org, dst, null, addflow);
			addflow.AddLink(link);
			return link;
		}
        //========================================================================
        /// <summary>
        /// Method to handle selection
        /// </summary>
        //========================================================================
        private void addflow_SelectionChange(object  sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}
        //========================================================================
        /// <summary>
        /// Method to layout all the diagram
        /// </summary>
        //========================================================================
        private void buttonLayout_Click(object sender, EventArgs e)
		{
			// Opens an action with the identifier 1002; the matching EndAction below must run on
			// every path, so nothing after this line may return early.
			addflow.TaskManager.BeginAction(1002);
			try
			{
				// float.Parse follows the current culture; empty or non-numeric text throws
				// FormatException, which the catch reports before any layout is attempted.
				float xMargin = float.Parse(textBoxXMargin.Text);
				float yMargin = float.Parse(textBoxYMargin.Text);
				float vertexDistance = float.Parse(textBoxVertexDistance.Text);
				// The check box state is read at click time, so toggling it affects only the next
				// layout.
				bool animate = checkBoxAnimate.Checked;

				// Call the Symmetric layout of the Norritia.Flow.Layout.LayoutFlow static class
				LayoutFlow.SymmetricLayout(addflow, vertexDistance, new SizeF(xMargin, yMargin), true, true, true, animate);
			}
			catch (Exception ex)
			{
				// Every exception from the parsing or the layout is caught and shown as a message, not
				// rethrown, so control always reaches EndAction.
				MessageBox.Show(ex.Message);
			}
			// Closes the action opened by BeginAction; this line is reached whether the layout
			// succeeded or the catch showed a message.
			addflow.TaskManager.EndAction();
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
			// The container is disposed only on an explicit Dispose, not during finalization;
			// base.Dispose then disposes the child controls.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(demo.ForceDirectedPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.addflow = new Norritia.Flow.AddFlow();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonLayout = new System.Windows.Forms.Button();
            this.textBoxXMargin = new System.Windows.Forms.TextBox();
            this.textBoxYMargin = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxVertexDistance = new System.Windows.Forms.TextBox();
            this.checkBoxAnimate = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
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
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel);
            this.splitContainer1.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 0;
            // 
            // addflow
            // 
            this.addflow.CaptionModel.Dock = System.Windows.Forms.DockStyle.None;
            this.addflow.CaptionModel.FillColor = System.Drawing.Color.Transparent;
            this.addflow.CaptionModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.CaptionModel.GradientColor = System.Drawing.Color.Transparent;
            this.addflow.CaptionModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
            this.addflow.CaptionModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.CaptionModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.CaptionModel.Tag = null;
            this.addflow.CaptionModel.Thickness = 1F;
            this.addflow.CaptionModel.ZOrder = -1;
            this.addflow.LinkSelectionAreaWidth = 6F;
            this.addflow.Location = new System.Drawing.Point(0, 0);
            this.addflow.Name = "addflow";
            this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.NodeModel.GradientColor = System.Drawing.SystemColors.Window;
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location1")));
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.Thickness = 1F;
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
            this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
            this.addflow.RemovePointDistance = 6F;
            this.addflow.Size = new System.Drawing.Size(672, 265);
            this.addflow.TabIndex = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonLayout, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxXMargin, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxYMargin, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxVertexDistance, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.checkBoxAnimate, 4, 0);
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(567, 60);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "xMargin";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "yMargin";
            // 
            // buttonLayout
            // 
            this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonLayout.Location = new System.Drawing.Point(433, 3);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(131, 24);
            this.buttonLayout.TabIndex = 1;
            this.buttonLayout.Text = "Symmetric Layout";
            this.buttonLayout.UseVisualStyleBackColor = true;
            this.buttonLayout.Click += new System.EventHandler(this.buttonLayout_Click);
            // 
            // textBoxXMargin
            // 
            this.textBoxXMargin.Location = new System.Drawing.Point(63, 3);
            this.textBoxXMargin.Name = "textBoxXMargin";
            this.textBoxXMargin.Size = new System.Drawing.Size(44, 20);
            this.textBoxXMargin.TabIndex = 7;
            // 
            // textBoxYMargin
            // 
            this.textBoxYMargin.Location = new System.Drawing.Point(63, 33);
            this.textBoxYMargin.Name = "textBoxYMargin";
            this.textBoxYMargin.Size = new System.Drawing.Size(44, 20);
            this.textBoxYMargin.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(114, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Vertex Distance";
            // 
            // textBoxVertexDistance
            // 
            this.textBoxVertexDistance.Location = new System.Drawing.Point(203, 3);
            this.textBoxVertexDistance.Name = "textBoxVertexDistance";
            this.textBoxVertexDistance.Size = new System.Drawing.Size(44, 20);
            this.textBoxVertexDistance.TabIndex = 10;
            // 
            // checkBoxAnimate
            // 
            this.checkBoxAnimate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxAnimate.Location = new System.Drawing.Point(253, 3);
            this.checkBoxAnimate.Name = "checkBoxAnimate";
            this.checkBoxAnimate.Size = new System.Drawing.Size(84, 24);
            this.checkBoxAnimate.TabIndex = 11;
            this.checkBoxAnimate.Text = "Animate";
            this.checkBoxAnimate.UseVisualStyleBackColor = true;
            // 
            // ForceDirectedPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ForceDirectedPanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
