/*
 * Builds a fixed directed diagram of fifteen nodes in an AddFlow control and offers buttons that
 * paint nodes or links red: neighbours of the selected nodes, their incoming or outgoing links,
 * every node or link, or the current selection. The constructor runs the designer setup, then
 * builds the diagram, then sets which buttons are enabled, and each step needs the one before it.
 * Each highlight handler calls ResetColors first, so only the latest query stays red. Selection
 * changes are passed to the host form and then re-enable the buttons. Colour state lives on the
 * diagram items themselves.
 */
using System;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;

namespace demo
{
    public class NavigsPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer1;
        private AddFlow addflow;

        public NavigsPanel()
        {
            // Must run first: it creates addflow, label1 and the buttons that the following lines
            // use.
            InitializeComponent();

            Dock = DockStyle.Fill;

            label1.Text = "You have to select a node to enable some buttons. For instance, select the node '0' then click on the 'In and Out nodes' button to show its neighbours.";
            label1.AutoSize = true;

            // Runs after InitializeComponent, so the grid and node-model values set there replace
            // the designer's values (for example GridColor goes from GrayText to Silver,
            // PinDrawColor from DarkGray to Blue).
            CreateDiagram(addflow);

            // Runs once here because the SelectionChange handler only fires later, so the buttons
            // must start in step with the diagram's selection. Reset, All items, All nodes and All
            // links are never touched by ValidateSomeButtons and stay enabled.
            ValidateSomeButtons();
        }

        public AddFlow AddFlow
        {
            get
            {
                return this.addflow;
            }
        }

        /// <summary>
        /// Set by the host. addflow_SelectionChange casts it with 'as Mainform' and calls it
        /// directly, so it must hold a Mainform before the user changes the selection.
        /// </summary>
        public Form Form { get; set; }

        private void CreateDiagram(AddFlow addflow)
        {
            addflow.Dock = DockStyle.Fill;
            addflow.AutoScroll = true;
            addflow.BackColor = SystemColors.Window;

            // With PageUnit set to Point, the 20 by 20 grid and the node coordinates below are in
            // points.
            addflow.PageUnit = GraphicsUnit.Point;
            addflow.GridDraw = true;
            addflow.GridSnap = true;
            addflow.GridStyle = GridStyle.Dot;
            addflow.GridColor = Color.Silver;
            addflow.GridSize = new Size(20, 20);
            addflow.PinSize = 10f;
            addflow.PinDrawColor = Color.Blue;

            addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

            addflow.NodeModel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            addflow.NodeModel.FillColor = Color.White;
            addflow.NodeModel.GradientColor = Color.LightSeaGreen;
            addflow.NodeModel.ShapeFamily = ShapeFamily.Rectangle;

            addflow.AddNode(new Node(120f, 120f, 40f, 40f, "0", addflow));
            addflow.AddNode(new Node(20f, 80f, 40f, 40f, "1", addflow));
            addflow.AddNode(new Node(100f, 20f, 40f, 40f, "2", addflow));
            addflow.AddNode(new Node(200f, 40f, 40f, 40f, "3", addflow));
            addflow.AddNode(new Node(40f, 160f, 40f, 40f, "4", addflow));
            addflow.AddNode(new Node(40f, 20f, 40f, 40f, "5", addflow));
            addflow.AddNode(new Node(80f, 300f, 40f, 40f, "6", addflow));
            addflow.AddNode(new Node(160f, 260f, 40f, 40f, "7", addflow));
            addflow.AddNode(new Node(220f, 360f, 40f, 40f, "8", addflow));
            addflow.AddNode(new Node(300f, 160f, 40f, 40f, "9", addflow));
            addflow.AddNode(new Node(280f, 60f, 40f, 40f, "10", addflow));
            addflow.AddNode(new Node(360f, 20f, 40f, 40f, "11", addflow));
            addflow.AddNode(new Node(380f, 140f, 40f, 40f, "12", addflow));
            addflow.AddNode(new Node(300f, 300f, 40f, 40f, "13", addflow));
            addflow.AddNode(new Node(430f, 40f, 40f, 40f, "14", addflow));

            // The indices pick nodes by their position in Items. They match the text labels "0" to
            // "14" only if Items keeps nodes in the order they were added.
            var nodes = addflow.Items.OfType<Node>().ToArray();
            // Each call adds a directed link from the first node to the second. For node 0 the
            // outgoing ends are 1, 2, 5 and 13, and the incoming starts are 3, 6 and 7, which is
            // what the Out nodes and In nodes buttons paint when node 0 is selected.
            AddLink(addflow, nodes[0], nodes[1]);
            AddLink(addflow, nodes[0], nodes[2]);
            AddLink(addflow, nodes[0], nodes[5]);
            AddLink(addflow, nodes[0], nodes[13]);
            AddLink(addflow, nodes[1], nodes[4]);
            AddLink(addflow, nodes[2], nodes[3]);
            AddLink(addflow, nodes[3], nodes[0]);
            AddLink(addflow, nodes[6], nodes[0]);
            AddLink(addflow, nodes[4], nodes[6]);
            AddLink(addflow, nodes[7], nodes[0]);
            AddLink(addflow, nodes[7], nodes[13]);
            AddLink(addflow, nodes[8], nodes[7]);
            AddLink(addflow, nodes[9], nodes[10]);
            AddLink(addflow, nodes[9], nodes[12]);
            AddLink(addflow, nodes[10], nodes[11]);
            AddLink(addflow, nodes[11], nodes[12]);
            AddLink(addflow, nodes[11], nodes[9]);
            AddLink(addflow, nodes[11], nodes[14]);
            AddLink(addflow, nodes[13], nodes[8]);
        }

        /// <summary>
        /// Creates a link from org to dst, registers it with the diagram and returns it.
        /// </summary>
        private Link AddLink(AddFlow addflow, Node org, Node dst)
        {
            var link = new Link(org, dst, null, addflow);
            addflow.AddLink(link);
            return link;
        }

        /// <summary>
        /// Passes the change to the host form first, then recomputes the button states from the new
        /// selection.
        /// </summary>
        private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
        {
            (this.Form as Mainform).SelectionChangeHandle(sender as AddFlow);
            ValidateSomeButtons();
        }

        /// <summary>
        /// The six neighbour buttons need at least one selected Node. The three All Selected
        /// buttons need any selected item. For example, selecting only a link enables the All
        /// Selected buttons but leaves the neighbour buttons disabled.
        /// </summary>
        private void ValidateSomeButtons()
        {
            var haveSomeItems = this.addflow.SelectedItems.Count > 0;
            var haveNode = this.addflow.SelectedItems.OfType<Node>().Count() > 0;
            this.buttonInOutNodes.Enabled = haveNode;
            this.buttonOutNodes.Enabled = haveNode;
            this.buttonInNodes.Enabled = haveNode;
            this.buttonInOutLinks.Enabled = haveNode;
            this.buttonOutLinks.Enabled = haveNode;
            this.buttonInLinks.Enabled = haveNode;
            this.buttonAllSelectedItems.Enabled = haveSomeItems;
            this.buttonAllSelectedNodes.Enabled = haveSomeItems;
            this.buttonAllSelectedLinks.Enabled = haveSomeItems;
        } 

        /// <summary>
        /// node.Links holds both incoming and outgoing links, as the In handlers show by testing
        /// Dst. Clearing a link only from its origin node handles each link once, and since every
        /// link starts at some node, all links are cleared.
        /// </summary>
        private void ResetColors()
        {
            var nodes = this.addflow.Items.OfType<Node>().ToArray();
            foreach (var node in nodes)
            {
                node.DrawColor = Color.Black;
                foreach (Link link in node.Links)
                {
                    if (link.Org == node)
                    {
                        link.DrawColor = Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// GetLinkedNode gives the far end of each link whatever its direction, so both in and out
        /// neighbours turn red. A selected node is not painted itself unless it is a neighbour of
        /// another selected node.
        /// </summary>
        private void buttonInOutNodes_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    var otherNode = node.GetLinkedNode(link);
                    otherNode.DrawColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Keeps only links that start at the selected node and paints their destination.
        /// </summary>
        private void buttonOutNodes_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    if (link.Org == node)
                    {
                        link.Dst.DrawColor = Color.Red;
                    }
                }
            }            
        }

        /// <summary>
        /// Keeps only links that end at the selected node and paints their origin.
        /// </summary>
        private void buttonInNodes_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    if (link.Dst == node)
                    {
                        link.Org.DrawColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// A link between two selected nodes is reached from both ends and just painted red twice.
        /// </summary>
        private void buttonInOutLinks_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    link.DrawColor = Color.Red;
                }
            }
        }

        private void buttonOutLinks_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    if (link.Org == node)
                    {
                        link.DrawColor = Color.Red;
                    }
                }
            }
        }

        private void buttonInLinks_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.SelectedItems.OfType<Node>();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    if (link.Dst == node)
                    {
                        link.DrawColor = Color.Red;
                    }
                }
            }              
        }

        /// <summary>
        /// Every node turns red, and each link turns red once, through its origin node, as in
        /// ResetColors.
        /// </summary>
        private void buttonAllItems_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.Items.OfType<Node>().ToArray();
            foreach (var node in nodes)
            {
                node.DrawColor = Color.Red;
                foreach (Link link in node.Links)
                {
                    if (link.Org == node)
                    {
                        link.DrawColor = Color.Red;
                    }
                }
            }
        }

        private void buttonAllNodes_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.Items.OfType<Node>().ToArray();
            foreach (var node in nodes)
            {
                node.DrawColor = Color.Red;
            }
        }

        /// <summary>
        /// Goes through the nodes because links are reached here only through node.Links. Filtering
        /// on Org paints each link once.
        /// </summary>
        private void buttonAllLinks_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            var nodes = this.addflow.Items.OfType<Node>().ToArray();
            foreach (var node in nodes)
            {
                foreach (Link link in node.Links)
                {
                    if (link.Org == node)
                    {
                        link.DrawColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// SelectedItems can mix nodes and links. DrawColor is set through the common Item type, so
        /// both kinds are painted.
        /// </summary>
        private void buttonAllSelectedItems_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            foreach (Item item in this.addflow.SelectedItems)
            {
                item.DrawColor = Color.Red;
            }
        }

        /// <summary>
        /// Only selected nodes are painted. Links in the selection stay black after the reset.
        /// </summary>
        private void buttonAllSelectedNodes_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            foreach (Item item in this.addflow.SelectedItems)
            {
                if (item is Node)
                {
                    item.DrawColor = Color.Red;
                }
            }
        }

        private void buttonAllSelectedLinks_Click(object sender, EventArgs e)
        {
            this.ResetColors();
            foreach (Item item in this.addflow.SelectedItems)
            {
                if (item is Link)
                {
                    item.DrawColor = Color.Red;
                }
            }            
        }

        /// <summary>
        /// Returns every node and link to black. The selection is left as it is.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            this.ResetColors();
        }

        /// <summary>
        /// Releases the designer's components container when it exists, then lets the base control
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a horizontal split with the diagram in the top panel, and the hint
        /// label and a 2-row, 8-column button table in the bottom one. Row 0 holds the six
        /// neighbour queries and Reset; row 1 holds the All and All Selected buttons. Each Click
        /// event is wired to its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NavigsPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.addflow = new Norritia.Flow.AddFlow();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonAllSelectedLinks = new System.Windows.Forms.Button();
            this.buttonAllSelectedNodes = new System.Windows.Forms.Button();
            this.buttonAllItems = new System.Windows.Forms.Button();
            this.buttonAllSelectedItems = new System.Windows.Forms.Button();
            this.buttonAllLinks = new System.Windows.Forms.Button();
            this.buttonAllNodes = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonInLinks = new System.Windows.Forms.Button();
            this.buttonOutLinks = new System.Windows.Forms.Button();
            this.buttonInOutLinks = new System.Windows.Forms.Button();
            this.buttonInNodes = new System.Windows.Forms.Button();
            this.buttonOutNodes = new System.Windows.Forms.Button();
            this.buttonInOutNodes = new System.Windows.Forms.Button();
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
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel);
            this.splitContainer1.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 0;
            // 
            // addflow
            // 
            this.addflow.GridColor = System.Drawing.SystemColors.GrayText;
            this.addflow.Location = new System.Drawing.Point(0, 0);
            this.addflow.Name = "addflow";
            this.addflow.NodeModel.DrawColor = System.Drawing.SystemColors.WindowText;
            this.addflow.NodeModel.FillColor = System.Drawing.SystemColors.Window;
            this.addflow.NodeModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.NodeModel.GradientColor = System.Drawing.SystemColors.Window;
            this.addflow.NodeModel.Image = null;
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location")));
            this.addflow.NodeModel.ShadowColor = System.Drawing.SystemColors.GrayText;
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.Text = null;
            this.addflow.NodeModel.TextColor = System.Drawing.SystemColors.WindowText;
            this.addflow.NodeModel.Tooltip = null;
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.PinColor1 = System.Drawing.Color.White;
            this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
            this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
            this.addflow.Size = new System.Drawing.Size(660, 276);
            this.addflow.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 8;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Controls.Add(this.buttonAllSelectedLinks, 5, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonAllSelectedNodes, 4, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonAllItems, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonAllSelectedItems, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonAllLinks, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonAllNodes, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonReset, 6, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonInLinks, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonOutLinks, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonInOutLinks, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonInNodes, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonOutNodes, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonInOutNodes, 0, 0);
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 30);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(794, 60);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // buttonAllSelectedLinks
            // 
            this.buttonAllSelectedLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllSelectedLinks.Location = new System.Drawing.Point(553, 33);
            this.buttonAllSelectedLinks.Name = "buttonAllSelectedLinks";
            this.buttonAllSelectedLinks.Size = new System.Drawing.Size(104, 24);
            this.buttonAllSelectedLinks.TabIndex = 14;
            this.buttonAllSelectedLinks.Text = "All Selected links";
            this.buttonAllSelectedLinks.UseVisualStyleBackColor = true;
            this.buttonAllSelectedLinks.Click += new System.EventHandler(this.buttonAllSelectedLinks_Click);
            // 
            // buttonAllSelectedNodes
            // 
            this.buttonAllSelectedNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllSelectedNodes.Location = new System.Drawing.Point(443, 33);
            this.buttonAllSelectedNodes.Name = "buttonAllSelectedNodes";
            this.buttonAllSelectedNodes.Size = new System.Drawing.Size(104, 24);
            this.buttonAllSelectedNodes.TabIndex = 13;
            this.buttonAllSelectedNodes.Text = "All Selected nodes";
            this.buttonAllSelectedNodes.UseVisualStyleBackColor = true;
            this.buttonAllSelectedNodes.Click += new System.EventHandler(this.buttonAllSelectedNodes_Click);
            // 
            // buttonAllItems
            // 
            this.buttonAllItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllItems.Location = new System.Drawing.Point(3, 33);
            this.buttonAllItems.Name = "buttonAllItems";
            this.buttonAllItems.Size = new System.Drawing.Size(104, 24);
            this.buttonAllItems.TabIndex = 12;
            this.buttonAllItems.Text = "All items";
            this.buttonAllItems.UseVisualStyleBackColor = true;
            this.buttonAllItems.Click += new System.EventHandler(this.buttonAllItems_Click);
            // 
            // buttonAllSelectedItems
            // 
            this.buttonAllSelectedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllSelectedItems.Location = new System.Drawing.Point(333, 33);
            this.buttonAllSelectedItems.Name = "buttonAllSelectedItems";
            this.buttonAllSelectedItems.Size = new System.Drawing.Size(104, 24);
            this.buttonAllSelectedItems.TabIndex = 11;
            this.buttonAllSelectedItems.Text = "All Selected items";
            this.buttonAllSelectedItems.UseVisualStyleBackColor = true;
            this.buttonAllSelectedItems.Click += new System.EventHandler(this.buttonAllSelectedItems_Click);
            // 
            // buttonAllLinks
            // 
            this.buttonAllLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllLinks.Location = new System.Drawing.Point(223, 33);
            this.buttonAllLinks.Name = "buttonAllLinks";
            this.buttonAllLinks.Size = new System.Drawing.Size(104, 24);
            this.buttonAllLinks.TabIndex = 10;
            this.buttonAllLinks.Text = "All links";
            this.buttonAllLinks.UseVisualStyleBackColor = true;
            this.buttonAllLinks.Click += new System.EventHandler(this.buttonAllLinks_Click);
            // 
            // buttonAllNodes
            // 
            this.buttonAllNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAllNodes.Location = new System.Drawing.Point(113, 33);
            this.buttonAllNodes.Name = "buttonAllNodes";
            this.buttonAllNodes.Size = new System.Drawing.Size(104, 24);
            this.buttonAllNodes.TabIndex = 9;
            this.buttonAllNodes.Text = "All nodes";
            this.buttonAllNodes.UseVisualStyleBackColor = true;
            this.buttonAllNodes.Click += new System.EventHandler(this.buttonAllNodes_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReset.Location = new System.Drawing.Point(663, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(104, 24);
            this.buttonReset.TabIndex = 8;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonInLinks
            // 
            this.buttonInLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInLinks.Location = new System.Drawing.Point(553, 3);
            this.buttonInLinks.Name = "buttonInLinks";
            this.buttonInLinks.Size = new System.Drawing.Size(104, 24);
            this.buttonInLinks.TabIndex = 7;
            this.buttonInLinks.Text = "In links";
            this.buttonInLinks.UseVisualStyleBackColor = true;
            this.buttonInLinks.Click += new System.EventHandler(this.buttonInLinks_Click);
            // 
            // buttonOutLinks
            // 
            this.buttonOutLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOutLinks.Location = new System.Drawing.Point(443, 3);
            this.buttonOutLinks.Name = "buttonOutLinks";
            this.buttonOutLinks.Size = new System.Drawing.Size(104, 24);
            this.buttonOutLinks.TabIndex = 6;
            this.buttonOutLinks.Text = "Out links";
            this.buttonOutLinks.UseVisualStyleBackColor = true;
            this.buttonOutLinks.Click += new System.EventHandler(this.buttonOutLinks_Click);
            // 
            // buttonInOutLinks
            // 
            this.buttonInOutLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInOutLinks.Location = new System.Drawing.Point(333, 3);
            this.buttonInOutLinks.Name = "buttonInOutLinks";
            this.buttonInOutLinks.Size = new System.Drawing.Size(104, 24);
            this.buttonInOutLinks.TabIndex = 5;
            this.buttonInOutLinks.Text = "In and Out links";
            this.buttonInOutLinks.UseVisualStyleBackColor = true;
            this.buttonInOutLinks.Click += new System.EventHandler(this.buttonInOutLinks_Click);
            // 
            // buttonInNodes
            // 
            this.buttonInNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInNodes.Location = new System.Drawing.Point(223, 3);
            this.buttonInNodes.Name = "buttonInNodes";
            this.buttonInNodes.Size = new System.Drawing.Size(104, 24);
            this.buttonInNodes.TabIndex = 4;
            this.buttonInNodes.Text = "In nodes";
            this.buttonInNodes.UseVisualStyleBackColor = true;
            this.buttonInNodes.Click += new System.EventHandler(this.buttonInNodes_Click);
            // 
            // buttonOutNodes
            // 
            this.buttonOutNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOutNodes.Location = new System.Drawing.Point(113, 3);
            this.buttonOutNodes.Name = "buttonOutNodes";
            this.buttonOutNodes.Size = new System.Drawing.Size(104, 24);
            this.buttonOutNodes.TabIndex = 3;
            this.buttonOutNodes.Text = "Out nodes";
            this.buttonOutNodes.UseVisualStyleBackColor = true;
            this.buttonOutNodes.Click += new System.EventHandler(this.buttonOutNodes_Click);
            // 
            // buttonInOutNodes
            // 
            this.buttonInOutNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInOutNodes.Location = new System.Drawing.Point(3, 3);
            this.buttonInOutNodes.Name = "buttonInOutNodes";
            this.buttonInOutNodes.Size = new System.Drawing.Size(104, 24);
            this.buttonInOutNodes.TabIndex = 2;
            this.buttonInOutNodes.Text = "In and Out nodes";
            this.buttonInOutNodes.UseVisualStyleBackColor = true;
            this.buttonInOutNodes.Click += new System.EventHandler(this.buttonInOutNodes_Click);
            // 
            // BasicPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "BasicPanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created and placed by InitializeComponent. ValidateSomeButtons toggles nine of these
        /// buttons.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;
        private Button buttonAllSelectedLinks;
        private Button buttonAllSelectedNodes;
        private Button buttonAllItems;
        private Button buttonAllSelectedItems;
        private Button buttonAllLinks;
        private Button buttonAllNodes;
        private Button buttonReset;
        private Button buttonInLinks;
        private Button buttonOutLinks;
        private Button buttonInOutLinks;
        private Button buttonInNodes;
        private Button buttonOutNodes;
        private Button buttonInOutNodes;
        private Label label1;

    }
}
