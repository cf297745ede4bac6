/*
 * Builds a demo page where each diagram node keeps two named values, Author and Comment, in its
 * Properties, and the user changes them in a NodeData dialog. CreateDiagram adds four linked nodes
 * with starting values. The Edit button acts on the first selected item and a double-click acts on
 * the node under the mouse. Both lead to EditProperties, which submits an undo task before writing
 * the dialog's text back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norritia.Flow;

namespace demo
{
	/// <summary>
	/// Panel for the property bag demo: each node carries an "Author" and a "Comment" in its
	/// Properties, edited in a dialog as one undo step.
	/// </summary>
	public class PropertyBagPanel : UserControl
	{
		private IContainer components;
		/// <summary>
		/// The split places the diagram above and, 390 pixels down, the help label with the Edit
		/// button in a one-cell table.
		/// </summary>
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;
		private TableLayoutPanel tableLayoutPanel;
		private Button buttonEdit;

		#region Constructors and destructors

		public PropertyBagPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "Each node keeps an Author and a Comment in its Properties. Select a node and press the button, or double-click it,\nto edit them; Edit Undo and Redo swap the edit back and forth.";
			label1.AutoSize = true;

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

		void buttonEdit_Click(object sender, EventArgs e)
		{
			// Null both when nothing is selected and when the first selected item is a link, even
			// if nodes come after it.
			Node node = SelectedNode();
			if (node == null)
			{
				MessageBox.Show("You have first to select a node", "demo", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			EditProperties(node);
		}

		/// <summary>
		/// A double-click on a node edits that node; elsewhere it does nothing.
		/// </summary>
		void addflow_DoubleClick(object sender, EventArgs e)
		{
			// HitItem is read as a Node, so a double-click on a link or empty space gives null and
			// is ignored.
			Node node = addflow.HitItem as Node;
			if (node != null)
			{
				EditProperties(node);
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

			// model settings
			addflow.NodeModel.FillColor = Color.Lavender;
			addflow.NodeModel.GradientColor = Color.Plum;
			addflow.NodeModel.ShapeFamily = ShapeFamily.RectangularArea;
			addflow.LinkModel.DrawColor = Color.Purple;

			Node spec = AddNode(addflow, 40, 60, "Specification", "Anne", "First draft, to be reviewed.");
			Node design = AddNode(addflow, 280, 60, "Design", "Bruno", "Two options are still open.");
			Node code = AddNode(addflow, 520, 60, "Code", "Chloe", "Done for the core part.");
			Node tests = AddNode(addflow, 520, 220, "Tests", "David", "Written against the specification.");
			addflow.AddLink(new Link(spec, design, null, addflow));
			addflow.AddLink(new Link(design, code, null, addflow));
			addflow.AddLink(new Link(code, tests, null, addflow));
			addflow.AddLink(new Link(spec, tests, null, addflow));
		}

		private Node AddNode(AddFlow addflow, float left, float top, string text, string author, string comment)
		{
			Node node = new Node(left, top, 120, 50, text, addflow);
			// EditProperties reads and writes these same two keys.
			node.Properties["Author"].Value = author;
			node.Properties["Comment"].Value = comment;
			addflow.AddNode(node);
			return node;
		}

		private Node SelectedNode()
		{
			return addflow.SelectedItems.Count > 0 ? addflow.SelectedItems[0] as Node : null;
		}

		/// <summary>
		/// Opens the dialog on the node's values. On OK the task, which keeps the values before
		/// the edit, is submitted first, then the new values are set: Undo and Redo swap them.
		/// </summary>
		private void EditProperties(Node node)
		{
			using (NodeData dialog = new NodeData())
			{
				// The casts expect string values, as AddNode stores.
				dialog.TextBoxAuthor.Text = (string)node.Properties["Author"].Value;
				dialog.textBoxComment.Text = (string)node.Properties["Comment"].Value;
				// On Cancel nothing is submitted and the node keeps its values.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// The task must be built while the node still holds the old values, so it
					// comes before the two assignments.
					addflow.TaskManager.SubmitTask(new MyTask2(node));
					node.Properties["Author"].Value = dialog.TextBoxAuthor.Text;
					node.Properties["Comment"].Value = dialog.textBoxComment.Text;
				}
			}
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
			this.buttonEdit = new System.Windows.Forms.Button();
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
			this.splitContainer1.TabIndex = 0;
			// 
			// addflow
			// 
			this.addflow.Location = new System.Drawing.Point(0, 0);
			this.addflow.Name = "addflow";
			this.addflow.Size = new System.Drawing.Size(800, 390);
			this.addflow.TabIndex = 0;
			this.addflow.SelectionChange += new Norritia.Flow.AddFlow.SelectionChangeEventHandler(this.addflow_SelectionChange);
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
			this.tableLayoutPanel.ColumnCount = 1;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableLayoutPanel.Controls.Add(this.buttonEdit, 0, 0);
			this.tableLayoutPanel.Location = new System.Drawing.Point(3, 26);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(160, 30);
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// buttonEdit
			// 
			this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonEdit.Location = new System.Drawing.Point(3, 3);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(154, 24);
			this.buttonEdit.TabIndex = 0;
			this.buttonEdit.Text = "Author and Comment...";
			this.buttonEdit.UseVisualStyleBackColor = true;
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// PropertyBagPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "PropertyBagPanel";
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
	}
}
