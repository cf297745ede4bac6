/*
 * Draws a small computer network in an AddFlow control: each device is a node showing a bitmap
 * drawn in code above its name, and each cable is a link without an arrow. The constructor creates
 * the controls, sets the label text and calls CreateDiagram, which sets the node and link models
 * before adding any node. Devices go through AddDevice, which makes a 100 by 64 node and gives it
 * a picture from DrawDevice; cables go through AddCable. The switch is the hub: every device but
 * the web server is cabled to it, and the router also joins the web server. Selection changes are
 * passed to the Mainform held in Form.
 */
using System.Drawing;
using System.Windows.Forms;
using Norritia.Flow;

namespace demo
{
    //================================================================================
    /// <summary>
    /// Panel for the network demo: devices joined by cables
    /// </summary>
    /// <example>Panel places on a <see cref="UserControl"/></example>
    //================================================================================
    public class NetworkPanel : UserControl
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
        /// Constructor of NetworkPanel class
        /// </summary>
        //========================================================================
        public NetworkPanel()
        {
            // InitializeComponent creates addflow and label1, which the lines below use.
            InitializeComponent();
            Dock = DockStyle.Fill;

            label1.Text = "A computer network: each device shows a placeholder picture above its name; the cables are links without arrows.";
            label1.AutoSize = true;

            // Runs after label1 is filled; the diagram is built once, at construction.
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
        /// <summary>Kinds of device, each with its own placeholder picture</summary>
        private enum Device { Router, Switch, Server, Computer, Printer }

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
            // Pixel units, so the node coordinates below are pixels.
            addflow.PageUnit = GraphicsUnit.Pixel;

            // A device is its picture above its name, with no outline around them.
            addflow.NodeModel.ShapeFamily = ShapeFamily.Label;
            addflow.NodeModel.ImagePosition = ImagePosition.CenterTop;
            // The picture takes the top centre of the node box and the name the bottom centre.
            addflow.NodeModel.TextPosition = TextPosition.CenterBottom;

            // A cable has no direction: the links carry no arrow.
            addflow.LinkModel.IsArrowDst = false;
            addflow.LinkModel.DrawColor = Color.SteelBlue;
            addflow.LinkModel.Thickness = 2;

            // ------ Devices
            Node router = AddDevice(addflow, 340, 10, "Router", Device.Router);
            Node web = AddDevice(addflow, 100, 10, "Web server", Device.Server);
            // The switch sits below the router at the same left, 340, one row of 120 pixels down.
            Node hub = AddDevice(addflow, 340, 130, "Switch", Device.Switch);
            Node files = AddDevice(addflow, 100, 130, "File server", Device.Server);
            Node printer = AddDevice(addflow, 580, 130, "Printer", Device.Printer);

            // ------ Cables
            AddCable(addflow, router, web);
            // From here on each cable starts at the switch.
            AddCable(addflow, router, hub);
            AddCable(addflow, hub, files);
            AddCable(addflow, hub, printer);
            string[] desks = { "Accounting", "Design", "Sales", "Reception" };
            // One computer per desk name, with the desk name as its text.
            for (int i = 0; i < desks.Length; i++)
            {
                // Left = 40 + 180 * i gives 40, 220, 400 and 580 in a row at top 260; the node is
                // made and cabled in one statement, with the switch as the link's origin.
                AddCable(addflow, hub, AddDevice(addflow, 40 + 180 * i, 260, desks[i], Device.Computer));
            }
        }
        //========================================================================
        /// <summary>
        /// Adds a device node showing the device's picture and its name
        /// </summary>
        //========================================================================
        private Node AddDevice(AddFlow addflow, float left, float top, string name, Device device)
        {
            // Every device gets the same 100 by 64 box whatever its picture; the name becomes the
            // node text.
            Node node = new Node(left, top, 100, 64, name, addflow);
            // DrawDevice makes a new bitmap on each call, so no two nodes share an image.
            node.Image = DrawDevice(device);
            addflow.AddNode(node);
            return node;
        }
        //========================================================================
        /// <summary>
        /// Joins two devices with a cable
        /// </summary>
        //========================================================================
        private void AddCable(AddFlow addflow, Node a, Node b)
        {
            // a becomes the link's origin and b its destination; the link text is null.
            addflow.AddLink(new Link(a, b, null, addflow));
        }
        //========================================================================
        /// <summary>
        /// Draws a 32 x 32 placeholder picture of a device out of plain rectangles
        /// </summary>
        //========================================================================
        private static Bitmap DrawDevice(Device device)
        {
            Bitmap bmp = new Bitmap(32, 32);
            // The using block disposes the Graphics only; the bitmap is returned to the caller,
            // which hands it to the node.
            using (Graphics g = Graphics.FromImage(bmp))
            {
                switch (device)
                {
                    case Device.Router:
                        // a flat box with two antennas
                        g.FillRectangle(Brushes.SteelBlue, 2, 16, 28, 10);
                        // The two antennas rise from y 4 to 16, meeting the top of the box.
                        g.FillRectangle(Brushes.DimGray, 6, 4, 2, 12);
                        g.FillRectangle(Brushes.DimGray, 24, 4, 2, 12);
                        break;
                    case Device.Switch:
                        // a flat box with a row of green ports
                        g.FillRectangle(Brushes.SlateGray, 1, 12, 30, 10);
                        // x = 4, 9, 14, 19, 24: five ports 3 wide, the last ending at 27, inside
                        // the box that spans 1 to 31.
                        for (int x = 4; x < 28; x += 5)
                        {
                            g.FillRectangle(Brushes.LightGreen, x, 16, 3, 3);
                        }
                        break;
                    case Device.Server:
                        // a tower with three drive bays
                        g.FillRectangle(Brushes.DimGray, 9, 1, 14, 30);
                        // y = 5, 10, 15: three bays, each 2 high.
                        for (int y = 5; y < 20; y += 5)
                        {
                            g.FillRectangle(Brushes.Silver, 11, y, 10, 2);
                        }
                        break;
                    case Device.Computer:
                        // a screen on a stand
                        g.FillRectangle(Brushes.DimGray, 3, 3, 26, 19);
                        // The blue screen is inset 2 pixels inside the grey frame, leaving a 2
                        // pixel border.
                        g.FillRectangle(Brushes.LightSkyBlue, 5, 5, 22, 15);
                        g.FillRectangle(Brushes.DimGray, 13, 22, 6, 5);
                        g.FillRectangle(Brushes.DimGray, 8, 27, 16, 3);
                        break;
                    // Printer, and any Device value without its own case, falls here.
                    default:
                        // a box with a sheet of paper coming out of it
                        g.FillRectangle(Brushes.White, 9, 2, 14, 12);
                        g.DrawRectangle(Pens.Gray, 9, 2, 14, 12);
                        // Painted after the paper, so the box covers the paper's lower rows from y
                        // 12 down, including its bottom outline at 14, and the sheet looks as if
                        // it comes out of the box.
                        g.FillRectangle(Brushes.Gray, 3, 12, 26, 14);
                        break;
                }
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
            // Components are disposed only when disposing is true, that is on an explicit Dispose
            // call and not from a finalizer.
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
            // NetworkPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "NetworkPanel";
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
