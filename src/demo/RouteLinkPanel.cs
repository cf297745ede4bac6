/*
 * Shows four nodes joined by straight links that cross three obstacle nodes, with controls below
 * that set the router's starting method, grain and minimum distance. The constructor copies the
 * router's current settings into the controls. Each button click copies them back into the same
 * Autorouting instance and then routes every selected link. All the routes of one click are
 * wrapped in one task manager action, and selection changes are handed to the owning main form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Norritia.Flow;
using Norritia.RouteFlow;

namespace demo
{
	/// <summary>
	/// Panel for the route link demo: the selected links are routed around the other nodes.
	/// </summary>
	public class RouteLinkPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;
		private TableLayoutPanel tableLayoutPanel;
		private Label labelStartingMethod;
		private ComboBox comboBoxStartingMethod;
		private Label labelGrain;
		private NumericUpDown numericUpDownGrain;
		private Label labelMinDistance;
		private NumericUpDown numericUpDownMinDistance;
		private Button buttonRoute;
		/// <summary>
		/// One router serves every click, and its settings are overwritten from the controls before
		/// each use, so values set on it elsewhere do not persist.
		/// </summary>
		private readonly Autorouting router = new Autorouting();

		#region Constructors and destructors

		public RouteLinkPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "OrthogonalSegment links with IsAdjustOrg and IsAdjustDst true; every node is an obstacle. Select links and press\nthe button to route them around the nodes with the settings below; each route is one undo step.";
			label1.AutoSize = true;

			// The settings start with the router's own values; the combo lists StartingMethod
			// in the order of its values, so the index is the value.
			comboBoxStartingMethod.Items.AddRange(Enum.GetNames(typeof(StartingMethod)));
			comboBoxStartingMethod.SelectedIndex = (int)router.StartingMethod;
			// The designer gives both NumericUpDown controls a Minimum of 1 and the default
			// Maximum of 100. A router default outside 1–100 would make this assignment throw
			// ArgumentOutOfRangeException.
			numericUpDownGrain.Value = (decimal)router.Grain;
			numericUpDownMinDistance.Value = (decimal)router.MinDistance;

			CreateDiagram(addflow);
		}

		#endregion
		#region Implementation

		public AddFlow AddFlow
		{
			get { return addflow; }
		}

		public Form Form
		{
			get; set;
		}

		void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		void buttonRoute_Click(object sender, EventArgs e)
		{
			// OfType keeps only the links among the selected items, and ToArray fixes the list
			// before any route changes the diagram. With no link selected, the method stops after
			// the message.
			Link[] links = addflow.SelectedItems.OfType<Link>().ToArray();
			if (links.Length == 0)
			{
				MessageBox.Show("You have first to select a link", "demo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			router.StartingMethod = (StartingMethod)comboBoxStartingMethod.SelectedIndex;
			router.Grain = (float)numericUpDownGrain.Value;
			router.MinDistance = (float)numericUpDownMinDistance.Value;

			// The router changes the points one by one; between BeginAction and EndAction they
			// make a single undo step.
			addflow.TaskManager.BeginAction((int)Norritia.Flow.Action.cmStretchLink);
			// The finally block closes the action even when FindRoute throws, so the task manager
			// is not left with an open action.
			try
			{
				foreach (Link link in links)
				{
					router.FindRoute(link);
				}
			}
			finally
			{
				addflow.TaskManager.EndAction();
			}
		}

		#endregion
		#region Code

		private void CreateDiagram(AddFlow addflow)
		{
			// basic settings
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;
			addflow.PageUnit = GraphicsUnit.Pixel;

			// model settings: the router handles only OrthogonalSegment links whose two ends are
			// adjusted; the links the user draws are such links too.
			addflow.NodeModel.FillColor = Color.Wheat;
			addflow.NodeModel.GradientColor = Color.Tan;
			addflow.LinkModel.LineStyle = LineStyle.OrthogonalSegment;
			addflow.LinkModel.IsAdjustOrg = true;
			addflow.LinkModel.IsAdjustDst = true;
			addflow.LinkModel.DrawColor = Color.Firebrick;

			Node a = AddNode(addflow, 40, 60, 80, 50, "A");
			Node b = AddNode(addflow, 640, 60, 80, 50, "B");
			Node c = AddNode(addflow, 40, 320, 80, 50, "C");
			Node d = AddNode(addflow, 640, 320, 80, 50, "D");
			// obstacles
			AddNode(addflow, 320, 20, 80, 140, "Obstacle");
			AddNode(addflow, 200, 210, 240, 50, "Obstacle");
			AddNode(addflow, 500, 250, 60, 160, "Obstacle");

			// The links start straight, from centre to centre, across the obstacles.
			addflow.AddLink(new Link(a, b, null, addflow));
			addflow.AddLink(new Link(c, d, null, addflow));
			addflow.AddLink(new Link(a, d, null, addflow));
		}

		private Node AddNode(AddFlow addflow, float left, float top, float width, float height, string text)
		{
			Node node = new Node(left, top, width, height, text, addflow);
			addflow.AddNode(node);
			return node;
		}

		#endregion
		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addflow = new Norritia.Flow.AddFlow();
			this.label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelStartingMethod = new System.Windows.Forms.Label();
			this.comboBoxStartingMethod = new System.Windows.Forms.ComboBox();
			this.labelGrain = new System.Windows.Forms.Label();
			this.numericUpDownGrain = new System.Windows.Forms.NumericUpDown();
			this.labelMinDistance = new System.Windows.Forms.Label();
			this.numericUpDownMinDistance = new System.Windows.Forms.NumericUpDown();
			this.buttonRoute = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGrain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDistance)).BeginInit();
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
			this.splitContainer1.TabIndex = 0;
			// 
			// addflow
			// 
			this.addflow.Location = new System.Drawing.Point(0, 0);
			this.addflow.Name = "addflow";
			this.addflow.Size = new System.Drawing.Size(800, 390);
			this.addflow.TabIndex = 0;
			this.addflow.SelectionChange += new Norritia.Flow.AddFlow.SelectionChangeEventHandler(this.addflow_SelectionChange);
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
			this.tableLayoutPanel.ColumnCount = 7;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tableLayoutPanel.Controls.Add(this.labelStartingMethod, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.comboBoxStartingMethod, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.labelGrain, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.numericUpDownGrain, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.labelMinDistance, 4, 0);
			this.tableLayoutPanel.Controls.Add(this.numericUpDownMinDistance, 5, 0);
			this.tableLayoutPanel.Controls.Add(this.buttonRoute, 6, 0);
			this.tableLayoutPanel.Location = new System.Drawing.Point(3, 26);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(620, 30);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// labelStartingMethod
			// 
			this.labelStartingMethod.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelStartingMethod.AutoSize = true;
			this.labelStartingMethod.Name = "labelStartingMethod";
			this.labelStartingMethod.Size = new System.Drawing.Size(83, 13);
			this.labelStartingMethod.TabIndex = 0;
			this.labelStartingMethod.Text = "Starting method";
			// 
			// comboBoxStartingMethod
			// 
			this.comboBoxStartingMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStartingMethod.Name = "comboBoxStartingMethod";
			this.comboBoxStartingMethod.Size = new System.Drawing.Size(134, 21);
			this.comboBoxStartingMethod.TabIndex = 1;
			// 
			// labelGrain
			// 
			this.labelGrain.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelGrain.AutoSize = true;
			this.labelGrain.Name = "labelGrain";
			this.labelGrain.Size = new System.Drawing.Size(32, 13);
			this.labelGrain.TabIndex = 2;
			this.labelGrain.Text = "Grain";
			// 
			// numericUpDownGrain
			// 
			this.numericUpDownGrain.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownGrain.Name = "numericUpDownGrain";
			this.numericUpDownGrain.Size = new System.Drawing.Size(54, 20);
			this.numericUpDownGrain.TabIndex = 3;
			this.numericUpDownGrain.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// labelMinDistance
			// 
			this.labelMinDistance.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.labelMinDistance.AutoSize = true;
			this.labelMinDistance.Name = "labelMinDistance";
			this.labelMinDistance.Size = new System.Drawing.Size(67, 13);
			this.labelMinDistance.TabIndex = 4;
			this.labelMinDistance.Text = "Min distance";
			// 
			// numericUpDownMinDistance
			// 
			this.numericUpDownMinDistance.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownMinDistance.Name = "numericUpDownMinDistance";
			this.numericUpDownMinDistance.Size = new System.Drawing.Size(54, 20);
			this.numericUpDownMinDistance.TabIndex = 5;
			this.numericUpDownMinDistance.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// buttonRoute
			// 
			this.buttonRoute.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonRoute.Name = "buttonRoute";
			this.buttonRoute.Size = new System.Drawing.Size(134, 24);
			this.buttonRoute.TabIndex = 6;
			this.buttonRoute.Text = "Route selected links";
			this.buttonRoute.UseVisualStyleBackColor = true;
			this.buttonRoute.Click += new System.EventHandler(this.buttonRoute_Click);
			// 
			// RouteLinkPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "RouteLinkPanel";
			this.Size = new System.Drawing.Size(800, 450);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGrain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinDistance)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
