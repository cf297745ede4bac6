/*
 * Builds a fixed order-processing workflow diagram inside the designer's AddFlow control and
 * forwards its selection changes to the owning form. The constructor lays out the designer
 * controls, then CreateDiagram adds the nodes, collects them into an array and links them by
 * position in that array. During the build the control's NodeModel and LinkModel are altered step
 * by step, and they are swapped for two fresh templates at the end. Form must hold a Mainform
 * before any selection change, because the handler casts it and calls it directly.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Norritia;
using Norritia.Flow;
using System.Resources;
using System.Linq;
using Norritia.Geometries;

namespace demo
{
    public partial class WorkflowPanel : UserControl
    {
        public WorkflowPanel()
        {
            // Must run first: it creates addflow, label1 and imageList1, which the lines below and
            // CreateDiagram use.
            InitializeComponent();
            Dock = DockStyle.Fill;
            // Clears the designer's placeholder "label1" text so the lower panel starts empty.
            label1.Text = "";
            label1.AutoSize = true;
            CreateDiagram(addflow);
        }
        /// <summary>
        /// Exposes the diagram control so the owning form can act on it.
        /// </summary>
        public AddFlow AddFlow
        {
            get { return addflow; }
        }
        /// <summary>
        /// Set by the owner after construction; read only by addflow_SelectionChange.
        /// </summary>
        public Form Form { get; set; }
        private void CreateDiagram(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;


            //Set properties for the PageUnit and Grid

            addflow.PageUnit = GraphicsUnit.Point;
            addflow.GridDraw = true;
            addflow.GridSnap = true;
            addflow.GridStyle = GridStyle.Ruled;
            addflow.GridColor = Color.Silver;


            //Create templates

            Node nodet = new Node(0, 0, 0, 0, null, addflow);
            Link linkt = new Link(null, null, null, addflow);

            addflow.NodeModel.GraphicsPath = null;
            addflow.NodeModel.DrawColor = Color.Red;

            // Paired with EndUpdate below so the whole diagram is added as one batch.
            addflow.BeginUpdate();

            
           
            Node node = null;
            Link link = null;

            ImageList imageList = this.imageList1;
            node = new Node(70, 4, 87, 64, "Order Entry", addflow);
            node.ShapeFamily = ShapeFamily.Rectangle;
            node.GraphicsPath = null;
            node.FillColor = Color.LightYellow;
            node.TextMargin = new Padding(5, 5, 5, 5);
            node.TextPosition = TextPosition.InsideTop;
            // Index 0 is the image keyed "phone.png" in the designer's image list; 1 is "mail.png"
            // and 2 is "disc.png".
            node.Image = imageList.Images[0];
            addflow.AddNode(node);

            node = new Node(98, 105, 30, 30, "and", addflow);
            node.ShapeFamily = ShapeFamily.Rectangle;
            node.FillColor = Color.White;
            addflow.AddNode(node);

            node = new Node(95, 321, 28, 32, "and", addflow);
            node.ShapeFamily = ShapeFamily.Rectangle;
            node.FillColor = Color.White;
            addflow.AddNode(node);

            node = new Node(7, 219, 74, 35, "Inventory Check", addflow);
            node.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.RoundRect);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(138, 180, 85, 31, "Compile Reference", addflow);
            node.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.RoundRect);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(138, 264, 85, 29, "Evaluate Reference", addflow);
            node.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.RoundRect);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(164, 320, 32, 32, "or", addflow);
            node.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Losange);
            node.FillColor = Color.LightSkyBlue;
            addflow.AddNode(node);

            node = new Node(92, 426, 32, 32, "or", addflow);
            node.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Losange);
            node.FillColor = Color.LightSkyBlue;
            addflow.AddNode(node);

            node = new Node(70, 375, 77, 35, "Order Evaluation", addflow);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(2, 485, 91, 50, "Letter of regret", addflow);
            node.FillColor = Color.Gold;
            node.TextMargin = new Padding(5, 5, 5, 5);
            node.TextPosition = TextPosition.InsideTop;
            node.Image = imageList.Images[1];
            addflow.AddNode(node);

            node = new Node(134, 495, 79, 26, "Billing", addflow);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(135, 554, 78, 25, "Shipping", addflow);
            node.FillColor = Color.Gold;
            addflow.AddNode(node);

            node = new Node(92, 667, 74, 61, "Archive", addflow);
            node.ShapeFamily = ShapeFamily.Rectangle;
            node.DrawColor = Color.DarkGreen;
            node.FillColor = Color.LightYellow;
            node.TextMargin = new Padding(5, 5, 5, 5);
            node.TextPosition = TextPosition.InsideTop;
            node.Image = imageList.Images[2];
            addflow.AddNode(node);

            // The person labels below set none of these properties themselves, so these values are
            // set just before them.
            addflow.NodeModel.DrawColor = Color.Black;
            addflow.NodeModel.FillColor = Color.Transparent;
            addflow.NodeModel.ShapeFamily = ShapeFamily.Label;

            node = new Node(10, 80, 70, 40, "Jane\r\nINVENTORY MANAGER", addflow);
            addflow.AddNode(node);

            node = new Node(200, 41, 72,35, "Paul\r\nSECRETARY", addflow);
            addflow.AddNode(node);

            node = new Node(200, 376, 73, 32, "Lydia\r\nSECRETARY", addflow);
            addflow.AddNode(node);

            node = new Node(367, 518, 40, 36, "Bill", addflow);
            node.DashStyle =DashStyle.Dot;
            addflow.AddNode(node);

            node = new Node(7, 602, 63, 40, "Jack\r\nARCHIVER", addflow);
            addflow.AddNode(node);

            // Links below refer to nodes by index, relying on Items listing nodes in the order
            // added and holding no links yet: 0 Order Entry, 1 and 2 the "and" nodes, 3 Inventory
            // Check, 4 Compile Reference, 5 Evaluate Reference, 6 and 7 the "or" nodes, 8 Order
            // Evaluation, 9 Letter of regret, 10 Billing, 11 Shipping, 12 Archive, 13 to 17 the
            // person labels. Adding or reordering an AddNode call above shifts these indices.
            Node[] nodes = addflow.Items.OfType<Node>().ToArray();
            addflow.LinkModel.DrawColor = Color.DarkGreen;

            // Links created while LinkModel.DrawColor is DarkGreen form the process flow.
            link = AddLink(addflow, nodes[0], nodes[1]);
            link = AddLink(addflow, nodes[1], nodes[3]);
            link.AddPoint(new PointF(53, 142));

            link = AddLink(addflow, nodes[4], nodes[5]);

            link = AddLink(addflow, nodes[3], nodes[2]);
            link.AddPoint(new PointF(53, 336));

            link = AddLink(addflow, nodes[5], nodes[6]);
            link = AddLink(addflow, nodes[6], nodes[2], "Yes");
            link = AddLink(addflow, nodes[2], nodes[8]);
            link = AddLink(addflow, nodes[8], nodes[7]);
            link = AddLink(addflow, nodes[7], nodes[9], "Reject");
            link.AddPoint(new PointF(47, 453));
            link = AddLink(addflow, nodes[7], nodes[10], "Accept");
            link.AddPoint(new PointF(173, 453));
            link = AddLink(addflow, nodes[10], nodes[11]);
            link = AddLink(addflow, nodes[11], nodes[12]);
            link.DrawColor = Color.DarkGreen;
            link = AddLink(addflow, nodes[9], nodes[12]);
            link.DrawColor = Color.DarkGreen;

            link = AddLink(addflow, nodes[1], nodes[4]);
            link.AddPoint(new PointF(180, 141));

            // The "No" branch goes back from the lower "or" node at x 164 to Compile Reference,
            // passing through x 268 so it runs along the right of the column.
            link = AddLink(addflow, nodes[6], nodes[4], "No");
            link.AddPoint(new PointF(268, 336));
            link.AddPoint(new PointF(268, 195));


            // Links from here on tie the person labels to their tasks.
            addflow.LinkModel.DrawColor = Color.Black;
            addflow.LinkModel.LineStyle = LineStyle.CompatibilityLink;

            link = AddLink(addflow, nodes[13], nodes[0]);

            link = AddLink(addflow, nodes[14], nodes[4]);
            link = AddLink(addflow, nodes[14], nodes[5]);
            // These writes expect the link to already have points at indices 1 and 2 under the
            // line style set above; they bend Paul's link to Evaluate Reference around Compile
            // Reference.
            link.Points[1] = new PointF(301, 171);
            link.Points[2] = new PointF(280, 200);

            link = AddLink(addflow, nodes[13], nodes[3]);
            link.Points[2] = new PointF(5, 164);

            link = AddLink(addflow, nodes[15], nodes[8]);
            link = AddLink(addflow, nodes[16], nodes[10]);
            link.DashStyle = DashStyle.Dot;
            link = AddLink(addflow, nodes[16], nodes[11]);
            link.DashStyle = DashStyle.Dot;
            link = AddLink(addflow, nodes[17], nodes[9]);
            link = AddLink(addflow, nodes[17], nodes[12]);

            // Ends the batch opened by BeginUpdate before the templates are put back.
            addflow.EndUpdate();
            addflow.NodeModel = nodet;
            addflow.LinkModel = linkt;

        }

        /// <summary>
        /// Adds an unlabelled link from org to dst and returns it so the caller can add bend points
        /// or change its style.
        /// </summary>
        private Link AddLink(AddFlow addflow, Node org, Node dst)
        {
            Link link = new Link(org, dst, null, addflow);
            addflow.AddLink(link);
            return link;
        }
        /// <summary>
        /// Same as the overload above, with text as the link's label, used for the "Yes", "No",
        /// "Reject" and "Accept" branches.
        /// </summary>
        private Link AddLink(AddFlow addflow, Node org, Node dst, string text)
        {
            Link link = new Link(org, dst, text, addflow);
            addflow.AddLink(link);
            return link;
        }


        /// <summary>
        /// Passes the control that raised the event to the owning form; Form must be a Mainform,
        /// otherwise the cast gives null and the call fails.
        /// </summary>
        private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
        {
            (Form as Mainform).SelectionChangeHandle(sender as AddFlow);
        }
    }
}
