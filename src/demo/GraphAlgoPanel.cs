/*
 * Shows a fixed sample graph in an AddFlow diagram and recolors its nodes or links from the
 * results of Connect's graph algorithms. The constructor builds the controls, then the diagram of
 * 15 nodes and 18 links. Each algorithm button first restores default colors, then calls
 * Connect.Begin with the current nodes and links, runs one algorithm, reads a result per node or
 * link, and closes with Connect.End on the same sequences. Link costs are the link texts, typed
 * into the Cost dialog when a link is created or double-clicked. Spanning tree and shortest path
 * start from the selected nodes.
 */
using Norritia.AlgoFlow;
using Norritia.Flow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace demo
{
	public class GraphAlgoPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;
		private TableLayoutPanel tableLayoutPanel;
		private Button buttonReset;
		private Button buttonConnectedParts;
		private Button buttonArticulationPoints;
		private Button buttonBiconnectedParts;
		private Button buttonSpanningTree;
		private Button buttonShortestPath;

		#region Constructor

		public GraphAlgoPanel()
			: base()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
			this.label1.Text = "Demonstrates some graph algorithms. You may enter a link cost. Note that created nodes have a fixed size here.";
			this.label1.AutoSize = true;
			// Must follow InitializeComponent, which creates addflow.
			this.CreateDiagram(addflow);
		}

		#endregion
		#region Public properties

		public AddFlow AddFlow { get { return this.addflow; } }

		/// <summary>
		/// Set by the host; the selection handler casts it to Mainform.
		/// </summary>
		public Form Form { get; set; }

		#endregion
		#region Private methods

		private void CreateDiagram(AddFlow addflow)
		{
			addflow.Dock = DockStyle.Fill;
			addflow.BackColor = SystemColors.Window;
			addflow.GridDraw = false;
			addflow.GridSnap = true;
			addflow.GridSize = new Size(12, 12);
			addflow.CanFireError = true;
			// Items keep their size, and a node pair gets at most one link and no link to itself.
			addflow.CanSizeItems = false;
			addflow.CanReflexLink = false;
			addflow.CanMultiLink = false;
			addflow.AutoScroll = true;

			addflow.PageUnit = GraphicsUnit.Pixel;
			addflow.NodeModel.ShapeFamily = ShapeFamily.Shape;
			addflow.NodeModel.Font = new Font("verdana", 8);
			addflow.LinkModel.BackMode = BackMode.Opaque;

			AddNode(addflow, 24, 84, 24, 24);
			AddNode(addflow, 96, 12, 24, 24);
			AddNode(addflow, 96, 84, 24, 24);
			AddNode(addflow, 96, 156, 24, 24);

			AddNode(addflow, 168, 84, 24, 24);

			AddNode(addflow, 240, 36, 24, 24);
			AddNode(addflow, 240, 132, 24, 24);
			AddNode(addflow, 312, 84, 24, 24);

			AddNode(addflow, 384, 36, 24, 24);
			AddNode(addflow, 384, 132, 24, 24);
			AddNode(addflow, 456, 84, 24, 24);

			AddNode(addflow, 96, 228, 24, 24);
			AddNode(addflow, 192, 228, 24, 24);
			AddNode(addflow, 192, 300, 24, 24);
			AddNode(addflow, 264, 300, 24, 24);

			// The indexes below are positions in this node sequence, 0 to 14.
			Node[] nodes = addflow.Items.OfType<Node>().ToArray();

			// Nodes 0–10 and nodes 11–14 are linked among themselves, with no link between the two
			// groups.
			AddLink(addflow, nodes[1], nodes[0]);
			AddLink(addflow, nodes[2], nodes[0]);
			AddLink(addflow, nodes[0], nodes[3]);
			AddLink(addflow, nodes[4], nodes[1]);
			AddLink(addflow, nodes[4], nodes[2]);
			AddLink(addflow, nodes[3], nodes[4]);
			AddLink(addflow, nodes[4], nodes[5]);
			AddLink(addflow, nodes[4], nodes[6]);
			AddLink(addflow, nodes[5], nodes[7]);
			AddLink(addflow, nodes[6], nodes[7]);
			AddLink(addflow, nodes[7], nodes[8]);
			AddLink(addflow, nodes[7], nodes[9]);
			AddLink(addflow, nodes[10], nodes[8]);
			AddLink(addflow, nodes[9], nodes[10]);
			AddLink(addflow, nodes[11], nodes[12]);
			AddLink(addflow, nodes[11], nodes[13]);
			AddLink(addflow, nodes[13], nodes[12]);
			AddLink(addflow, nodes[14], nodes[13]);
		}

		private Node AddNode(AddFlow addflow, float left, float top, float width, float height)
		{
			Node node = new Node(left, top, width, height, null, addflow);
			addflow.AddNode(node);
			return node;
		}

		private Link AddLink(AddFlow addflow, Node org, Node dst)
		{
			Link link = new Link(org, dst, null, addflow);
			addflow.AddLink(link);
			return link;
		}

		#endregion
		#region Event handling

		/// <summary>
		/// Relays every selection change to the hosting Mainform.
		/// </summary>
		private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as demo.Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		/// <summary>
		/// Gives new nodes two grid cells per side, 2 × 12 = 24 pixels, the same size as the sample
		/// nodes.
		/// </summary>
		private void addflow_BeforeAddNode(object sender, BeforeAddNodeEventArgs e)
		{
			// those nodes can't be sized by user
			e.Size = new SizeF(2 * addflow.GridSize.Width, 2 * addflow.GridSize.Height);
		}

		private void addflow_DoubleClick(object sender, EventArgs e)
		{
			Item item = addflow.HitItem;
			// Only a double-click on a link opens the cost dialog; nodes and empty space are
			// ignored.
			if (item is Link)
			{
				Cost form = new Cost();
				form.Link = (Link)item;
				// Modal, so the cost is stored in the link before the form is disposed.
				form.ShowDialog();
				form.Dispose();
			}
		}

		/// <summary>
		/// Asks for a cost as soon as the user draws a link.
		/// </summary>
		private void addflow_AfterAddLink(object sender, AfterAddLinkEventArgs e)
		{
			Cost form = new Cost();
			form.Link = e.Link;
			form.ShowDialog();
			form.Dispose();
		}

		private void buttonReset_Click(object sender, EventArgs e)
		{
			ResetColors();
		}

		private void buttonConnectedParts_Click(object sender, EventArgs evt)
		{
			ResetColors();
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			Connect.Begin(nodes, links);
			Connect.SeparateConnectedParts(nodes);
			int i;
			foreach (Node node in nodes)
			{
				i = Connect.GetConnectedPart(node);
				// Part indexes past the palette fall back to gray: with six colors, part 0 is
				// yellow and part 6 is gray.
				EmphasizeNode(node, i < aColor.Length ? aColor[i] : Color.Gray);
			}
			Connect.End(nodes, links);
		}

		private void buttonArticulationPoints_Click(object sender, EventArgs e)
		{
			ResetColors();
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			Connect.Begin(nodes, links);
			// Only the returned nodes turn red; all others keep the fill color restored just
			// above.
			foreach (Node node in Connect.GetArticulationPoints(nodes))
			{
				EmphasizeNode(node, Color.Red);
			}
			Connect.End(nodes, links);
		}

		private void buttonBiconnectedParts_Click(object sender, EventArgs e)
		{
			ResetColors();
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			Connect.Begin(nodes, links);
			Connect.SeparateBiconnectedParts(nodes);
			int i;
			foreach (Node node in nodes)
			{
				i = Connect.GetBiconnectedPart(node);
				EmphasizeNode(node, i < aColor.Length ? aColor[i] : Color.Gray);
			}
			Connect.End(nodes, links);
		}

		private void buttonSpanningTree_Click(object sender, EventArgs e)
		{
			// Only the first selected item is checked, so a selection that starts with a node
			// passes even if it also holds links.
			if (addflow.SelectedItems.Count == 0 || addflow.SelectedItems[0] is Link)
			{
				MessageBox.Show("You have first to select a node", "demo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Colors are reset once, before the loop, so with several selected nodes the red links
			// of every tree add up.
			ResetColors();
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			Connect.Begin(nodes, links);
			// Costs are read again on each click, so edits made in the Cost dialog take effect on
			// the next run.
			SetCosts(links);
			IEnumerable<Node> selectedNodes = addflow.SelectedItems.OfType<Node>();
			// Links are filtered out here, so the algorithm runs once per selected node.
			foreach (Node node in selectedNodes)
			{
				Connect.FindSpanningTree(nodes, node);
				foreach (Link link in links)
				{
					if (Connect.GetIsInSpanningTree(link))
					{
						EmphasizeLink(link, Color.Red);
					}
				}
			}
			Connect.End(nodes, links);
		}

		private void buttonShortestPath_Click(object sender, EventArgs e)
		{
			if (addflow.SelectedItems.Count == 0 || addflow.SelectedItems[0] is Link)
			{
				MessageBox.Show("You have first to select a node", "demo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			ResetColors();
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			Connect.Begin(nodes, links);
			SetCosts(links);
			IEnumerable<Node> selectedNodes = addflow.SelectedItems.OfType<Node>();
			foreach (Node node in selectedNodes)
			{
				// Same flow as the spanning tree, but links are picked by GetIsInPathTree.
				Connect.FindShortestPath(nodes, node);
				foreach (Link link in links)
				{
					if (Connect.GetIsInPathTree(link))
					{
						EmphasizeLink(link, Color.Red);
					}
				}
			}
			Connect.End(nodes, links);
		}

		#endregion
		#region Private auxiliary

		/// <summary>
		/// Restores the diagram's default node fill and link draw colors, clearing highlights from
		/// any earlier run.
		/// </summary>
		private void ResetColors()
		{
			IEnumerable<Node> nodes = addflow.Items.OfType<Node>();
			IEnumerable<Link> links = addflow.Items.OfType<Link>();
			foreach (Node node in nodes)
			{
				EmphasizeNode(node, addflow.NodeModel.FillColor);
			}
			foreach (Link link in links)
			{
				EmphasizeLink(link, addflow.LinkModel.DrawColor);
			}
		}

		/// <summary>
		/// Passes the cost entered in the Cost dialog (the link's text) to the algorithms; a link
		/// without a number costs 0.
		/// </summary>
		private void SetCosts(IEnumerable<Link> links)
		{
			foreach (Link link in links)
			{
				int cost;
				// A cost such as "3.5" fails integer parsing as well and also becomes 0.
				int.TryParse(link.Text, out cost);
				Connect.SetCost(link, cost);
			}
		}

		private void EmphasizeNode(Node node, Color color)
		{
			// A null item is skipped, so callers need not check.
			if (node != null)
			{
				node.FillColor = color;
			}
		}

		private void EmphasizeLink(Link link, Color color)
		{
			if (link != null)
			{
				link.DrawColor = color;
			}
		}

		#endregion

		#region Auto generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer-managed components only when called from Dispose, not from the
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the diagram in the upper split panel and the label and button row in the lower
		/// one, and hooks the diagram events and button clicks to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphAlgoPanel));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addflow = new Norritia.Flow.AddFlow();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.buttonShortestPath = new System.Windows.Forms.Button();
			this.buttonSpanningTree = new System.Windows.Forms.Button();
			this.buttonBiconnectedParts = new System.Windows.Forms.Button();
			this.buttonArticulationPoints = new System.Windows.Forms.Button();
			this.buttonReset = new System.Windows.Forms.Button();
			this.buttonConnectedParts = new System.Windows.Forms.Button();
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
			this.splitContainer1.SplitterDistance = 390;
			this.splitContainer1.TabIndex = 5;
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
			this.addflow.Size = new System.Drawing.Size(625, 288);
			this.addflow.TabIndex = 0;
			this.addflow.SelectionChange += new Norritia.Flow.AddFlow.SelectionChangeEventHandler(this.addflow_SelectionChange);
			this.addflow.AfterAddLink += new Norritia.Flow.AddFlow.AfterAddLinkEventHandler(this.addflow_AfterAddLink);
			this.addflow.BeforeAddNode += new Norritia.Flow.AddFlow.BeforeAddNodeEventHandler(this.addflow_BeforeAddNode);
			this.addflow.DoubleClick += new System.EventHandler(this.addflow_DoubleClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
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
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel.Controls.Add(this.buttonShortestPath, 4, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonSpanningTree, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonBiconnectedParts, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonArticulationPoints, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonReset, 6, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonConnectedParts, 0, 0);
			this.tableLayoutPanel.Location = new System.Drawing.Point(3, 26);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(794, 30);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// buttonShortestPath
			// 
			this.buttonShortestPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonShortestPath.Location = new System.Drawing.Point(443, 3);
			this.buttonShortestPath.Name = "buttonShortestPath";
			this.buttonShortestPath.Size = new System.Drawing.Size(104, 24);
			this.buttonShortestPath.TabIndex = 14;
			this.buttonShortestPath.Text = "Shortest Path";
			this.buttonShortestPath.UseVisualStyleBackColor = true;
			this.buttonShortestPath.Click += new System.EventHandler(this.buttonShortestPath_Click);
			// 
			// buttonSpanningTree
			// 
			this.buttonSpanningTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonSpanningTree.Location = new System.Drawing.Point(333, 3);
			this.buttonSpanningTree.Name = "buttonSpanningTree";
			this.buttonSpanningTree.Size = new System.Drawing.Size(104, 24);
			this.buttonSpanningTree.TabIndex = 13;
			this.buttonSpanningTree.Text = "Spanning Tree";
			this.buttonSpanningTree.UseVisualStyleBackColor = true;
			this.buttonSpanningTree.Click += new System.EventHandler(this.buttonSpanningTree_Click);
			// 
			// buttonBiconnectedParts
			// 
			this.buttonBiconnectedParts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonBiconnectedParts.Location = new System.Drawing.Point(223, 3);
			this.buttonBiconnectedParts.Name = "buttonBiconnectedParts";
			this.buttonBiconnectedParts.Size = new System.Drawing.Size(104, 24);
			this.buttonBiconnectedParts.TabIndex = 12;
			this.buttonBiconnectedParts.Text = "Biconnected parts";
			this.buttonBiconnectedParts.UseVisualStyleBackColor = true;
			this.buttonBiconnectedParts.Click += new System.EventHandler(this.buttonBiconnectedParts_Click);
			// 
			// buttonArticulationPoints
			// 
			this.buttonArticulationPoints.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonArticulationPoints.Location = new System.Drawing.Point(113, 3);
			this.buttonArticulationPoints.Name = "buttonArticulationPoints";
			this.buttonArticulationPoints.Size = new System.Drawing.Size(104, 24);
			this.buttonArticulationPoints.TabIndex = 11;
			this.buttonArticulationPoints.Text = "Articulation points";
			this.buttonArticulationPoints.UseVisualStyleBackColor = true;
			this.buttonArticulationPoints.Click += new System.EventHandler(this.buttonArticulationPoints_Click);
			// 
			// buttonReset
			// 
			this.buttonReset.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonReset.Location = new System.Drawing.Point(663, 3);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(104, 24);
			this.buttonReset.TabIndex = 9;
			this.buttonReset.Text = "Reset";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// buttonConnectedParts
			// 
			this.buttonConnectedParts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonConnectedParts.Location = new System.Drawing.Point(3, 3);
			this.buttonConnectedParts.Name = "buttonConnectedParts";
			this.buttonConnectedParts.Size = new System.Drawing.Size(104, 24);
			this.buttonConnectedParts.TabIndex = 10;
			this.buttonConnectedParts.Text = "Connected parts";
			this.buttonConnectedParts.UseVisualStyleBackColor = true;
			this.buttonConnectedParts.Click += new System.EventHandler(this.buttonConnectedParts_Click);
			// 
			// GraphAlgoPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "GraphAlgoPanel";
			this.Size = new System.Drawing.Size(800, 450);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Colors for connected or biconnected part indexes 0 to 5, in order; higher indexes use
        /// gray.
        /// </summary>
        private Color[] aColor = {
			Color.Yellow,
			Color.LightSkyBlue ,
			Color.Coral,
			Color.GreenYellow,
			Color.LightPink,
			Color.Wheat,
		};
    }
}
