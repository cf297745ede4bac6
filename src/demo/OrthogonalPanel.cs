/*
 * Builds a fixed sample graph in an AddFlow diagram and lets the user rearrange it with an
 * orthogonal grid layout. The constructor fills the parameter boxes with defaults and then builds
 * the diagram. The button handler reads those boxes back, parses them, and runs the layout between
 * BeginAction and EndAction on the diagram's task manager. Selection changes are passed to the
 * hosting form held in Form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;

namespace demo
{
    public partial class OrthogonalPanel : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first, because it creates the text boxes, the combo box and
        /// the addflow control that the following lines use.
        /// </summary>
        public OrthogonalPanel()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            // The defaults are stored as text and parsed again in buttonLayout_Click, so each one
            // must stay a valid number; the ratio must also fit in a short.
            textBoxXMargin.Text = "20";
            textBoxYMargin.Text = "20";
            textBoxXGrid.Text = "40";
            textBoxYGrid.Text = "40";
            textBoxNodeSizeRatio.Text = "50";
            // Index 0 selects "North". This index is later cast directly to Layout.Orientation, so
            // the order of the combo box items decides which enum value is used.
            comboBoxOrientation.SelectedIndex = 0;

            CreateDiagram(addflow);
        }

        /// <summary>
        /// Gives outside code access to the diagram control that this panel builds and lays out.
        /// </summary>
        public AddFlow AddFlow { get { return addflow; } }
        /// <summary>
        /// Must hold a Mainform whenever a selection change can fire, because the selection handler
        /// casts this value to Mainform and calls it.
        /// </summary>
        public Form Form { get; set; }

        #region Create Diagram

        /// <summary>
        /// Sets up view, grid and model settings first, then adds 32 nodes of 20 by 20 and 49 links
        /// between them.
        /// </summary>
        void CreateDiagram(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;
            addflow.PageUnit = GraphicsUnit.Point;

            addflow.GridDraw = true;
            // With snapping on, dragged items align to the 20 by 20 grid set below. The layout
            // button uses its own grid size from the text boxes.
            addflow.GridSnap = true;
            addflow.GridStyle = GridStyle.Point;
            addflow.GridColor = Color.Silver;
            addflow.GridSize = new Size(20, 20);
            addflow.PinDrawColor = Color.Blue;

            addflow.SelectionChange+=addflow_SelectionChange;

            addflow.NodeModel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            addflow.NodeModel.FillColor = Color.Silver;
            addflow.NodeModel.GradientColor = Color.White;
            addflow.NodeModel.ShapeFamily = ShapeFamily.Roundness;

            addflow.LinkModel.IsArrowDst = false;

            AddNode(addflow, 580, 240, 20, 20);
            AddNode(addflow, 500, 340, 20, 20);
            AddNode(addflow, 360, 360, 20, 20);
            AddNode(addflow, 220, 360, 20, 20);
            AddNode(addflow, 60, 320, 20, 20);
            AddNode(addflow, 540, 280, 20, 20);
            AddNode(addflow, 420, 280, 20, 20);
            AddNode(addflow, 340, 280, 20, 20);
            AddNode(addflow, 260, 280, 20, 20);
            AddNode(addflow, 540, 220, 20, 20);
            AddNode(addflow, 420, 220, 20, 20);
            AddNode(addflow, 180, 216, 20, 20);
            AddNode(addflow, 100, 240, 20, 20);
            AddNode(addflow, 500, 180, 20, 20);
            AddNode(addflow, 380, 180, 20, 20);
            AddNode(addflow, 120, 180, 20, 20);
            AddNode(addflow, 20, 200, 20, 20);
            AddNode(addflow, 540, 140, 20, 20);
            AddNode(addflow, 480, 120, 20, 20);
            AddNode(addflow, 320, 120, 20, 20);
            AddNode(addflow, 220, 140, 20, 20);
            AddNode(addflow, 80, 140, 20, 20);
            AddNode(addflow, 20, 120, 20, 20);
            AddNode(addflow, 580, 100, 20, 20);
            AddNode(addflow, 520, 80, 20, 20);
            AddNode(addflow, 260, 80, 20, 20);
            AddNode(addflow, 100, 60, 20, 20);
            AddNode(addflow, 20, 60, 20, 20);
            AddNode(addflow, 460, 40, 20, 20);
            AddNode(addflow, 340, 40, 20, 20);
            AddNode(addflow, 580, 20, 20, 20);
            AddNode(addflow, 180, 20, 20, 20);

            // The indices below follow the order in which Items yields the nodes, so index 0 is
            // meant to be the node at (580, 240) and index 31 the node at (180, 20).
            var nodes = addflow.Items.OfType<Node>().ToArray();

            AddLink(addflow, nodes[4], nodes[3]);
            AddLink(addflow, nodes[3], nodes[2]);
            AddLink(addflow, nodes[1], nodes[5]);
            AddLink(addflow, nodes[6], nodes[1]);
            AddLink(addflow, nodes[5], nodes[10]);
            AddLink(addflow, nodes[10], nodes[6]);
            AddLink(addflow, nodes[20], nodes[25]);
            AddLink(addflow, nodes[25], nodes[31]);
            AddLink(addflow, nodes[31], nodes[26]);
            AddLink(addflow, nodes[25], nodes[29]);
            AddLink(addflow, nodes[24], nodes[28]);
            AddLink(addflow, nodes[11], nodes[8]);
            AddLink(addflow, nodes[7], nodes[8]);
            AddLink(addflow, nodes[31], nodes[29]);
            AddLink(addflow, nodes[29], nodes[28]);
            AddLink(addflow, nodes[19], nodes[20]);
            AddLink(addflow, nodes[11], nodes[20]);
            AddLink(addflow, nodes[19], nodes[7]);
            AddLink(addflow, nodes[14], nodes[18]);
            AddLink(addflow, nodes[14], nodes[19]);
            AddLink(addflow, nodes[14], nodes[7]);
            AddLink(addflow, nodes[26], nodes[11]);
            AddLink(addflow, nodes[29], nodes[19]);
            AddLink(addflow, nodes[28], nodes[18]);
            AddLink(addflow, nodes[10], nodes[18]);
            AddLink(addflow, nodes[3], nodes[8]);
            AddLink(addflow, nodes[2], nodes[7]);
            AddLink(addflow, nodes[11], nodes[4]);
            AddLink(addflow, nodes[26], nodes[21]);
            AddLink(addflow, nodes[21], nodes[15]);
            AddLink(addflow, nodes[15], nodes[12]);
            AddLink(addflow, nodes[12], nodes[4]);
            AddLink(addflow, nodes[21], nodes[16]);
            AddLink(addflow, nodes[16], nodes[4]);
            AddLink(addflow, nodes[24], nodes[17]);
            AddLink(addflow, nodes[17], nodes[13]);
            AddLink(addflow, nodes[17], nodes[9]);
            AddLink(addflow, nodes[13], nodes[9]);
            AddLink(addflow, nodes[9], nodes[5]);
            AddLink(addflow, nodes[24], nodes[23]);
            AddLink(addflow, nodes[23], nodes[0]);
            AddLink(addflow, nodes[0], nodes[5]);
            AddLink(addflow, nodes[6], nodes[2]);
            AddLink(addflow, nodes[30], nodes[28]);
            AddLink(addflow, nodes[30], nodes[23]);
            AddLink(addflow, nodes[27], nodes[26]);
            AddLink(addflow, nodes[27], nodes[21]);
            AddLink(addflow, nodes[27], nodes[22]);
            AddLink(addflow, nodes[22], nodes[16]);
        }

        /// <summary>
        /// Creates a node from its left, top, width and height with no text, then adds it to the
        /// diagram. The returned node is not used by the calls above.
        /// </summary>
        Node AddNode(AddFlow addflow, float left, float top, float width, float height)
        {
            Node node = new Node(left, top, width, height, null, addflow);
            addflow.AddNode(node);
            return node;
        }

        /// <summary>
        /// Creates a link from org to dst with no text, then adds it to the diagram.
        /// </summary>
        Link AddLink(AddFlow addflow, Node org, Node dst)
        {
            Link link = new Link(org, dst, null, addflow);
            addflow.AddLink(link);
            return link;
        }

        /// <summary>
        /// Passes the diagram to the host form so the form can react to the new selection.
        /// </summary>
        void addflow_SelectionChange(object sender, SelectionChangeArgs e)
        {
            (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
        }

        /// <summary>
        /// Parsing happens before the try block, so text that is not a number throws a parse
        /// exception here and no message box is shown.
        /// </summary>
        private void buttonLayout_Click(object sender, EventArgs e)
        {
            // parameters
            float xMargin = float.Parse(textBoxXMargin.Text);
            float yMargin = float.Parse(textBoxYMargin.Text);
            float xGrid = float.Parse(textBoxXGrid.Text);
            float yGrid = float.Parse(textBoxYGrid.Text);
            // short.Parse limits the ratio to the range -32768 to 32767 before the value is
            // widened to int.
            int nodeSizeRatio = short.Parse(textBoxNodeSizeRatio.Text);
            // If no item is selected, SelectedIndex is -1, and that value is cast as it is.
            Norritia.Flow.Layout.Orientation orientation = (Norritia.Flow.Layout.Orientation)comboBoxOrientation.SelectedIndex;

            // layout
            addflow.TaskManager.BeginAction(1002);
            // Errors from the layout are caught, so EndAction below still runs and closes the
            // action started above.
            try
            {
                // With the defaults, the grid is 40 by 40, the node size ratio is 50, and the
                // margins are 20 by 20.
                LayoutFlow.OrthogonalGridLayout(addflow, orientation, 
                    new SizeF(xGrid, yGrid), nodeSizeRatio, new SizeF(xMargin, yMargin));
            }
            catch (Exception ex)
            {
                // Only the exception message is shown to the user, and the diagram is left as the
                // layout left it.
                MessageBox.Show(ex.Message);
            }
            addflow.TaskManager.EndAction();
        }
        #endregion
    }
}
