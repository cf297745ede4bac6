using System;
using Norritia.Flow;
using Norritia.Geometries;
using System.Windows.Forms;
using System.Drawing;


namespace demo
{
	public class DeriveNodePanel : UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer1;
        private AddFlow addflow;
        private Label label1;
        private TableLayoutPanel tableLayoutPanel;
        private Button buttonNodeCustomData;



		/// <summary>
		/// Creates a new instance ofthe DeriveNodePanel class.
		/// </summary>
		public DeriveNodePanel() {
			InitializeComponent();

			Dock = DockStyle.Fill;

/////////////// panel1, top panel
			label1.Text = "Here we create objects of type 'MyNode' which derives from the Node class.";
			label1.AutoSize = true;

			CreateDiagram(addflow);
		}


		/// <summary>
		/// Returns the AddFlow control in this user control.
		/// </summary>
		public AddFlow AddFlow {
			get {
				return addflow;
			}
		}

		/// <summary>
		/// Represents the main form.
		/// </summary>
		public Form Form { set; get; }


		/// <summary>
		/// Configures an input AddFlow at design time.
		/// </summary>
		/// <param name="addflow">The AddFlow control to be configured.</param>
		void CreateDiagram(AddFlow addflow) {
			addflow.Dock = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor = SystemColors.Window;

			addflow.NodeModel.FillColor = Color.LightYellow;
            addflow.NodeModel.GraphicsPath = PredefinedGeometry.GetNodePath(NodeShapeStyle.Document);

		} //CreateDiagram()


		/// <summary>
		/// Handles the AddFlow's event which indicates that one or more items change their selection state.
		/// </summary>
		/// <param name="sender">The related AddFlow object that fired the event.</param>
		/// <param name="e">AddFlow event data.</param>
		void addflow_SelectionChange(object sender, SelectionChangeArgs e) {
			var form = Form as Mainform;
			form.SelectionChangeHandle(sender as AddFlow);
		} //addflow_SelectionChange()


		void buttonNodeCustomData_Click(object sender, EventArgs e) {
			EnterCustomData();
		}

		
		/// <summary>
		/// Modally display a dialog box when user double-clicks a Node in the AddFlow control.
		/// </summary>
		void EnterCustomData() {
			if (addflow.SelectedItems.Count > 0 && addflow.SelectedItems[0] is Node) {
				var node = addflow.SelectedItems[0] as Node;
				if (node is MyNode) {
					var mynode = (MyNode)node;

					var nodedata = new NodeData();
					nodedata.MyNode = mynode;
					if (nodedata.ShowDialog() == DialogResult.OK) {
						addflow.TaskManager.SubmitTask(new MyTask(mynode));
						mynode.Author = nodedata.TextBoxAuthor.Text;
						mynode.Comment = nodedata.textBoxComment.Text;
					}
					nodedata.Dispose();
				}
			}
		} //EnterCustomData()

		
        void addflow_BeforeAddNode(object sender, BeforeAddNodeEventArgs e) {
            e.Cancel.Cancel = true;

            var mynode = new MyNode(addflow.NodeModel, null, null);
            mynode.Location = e.Location;
            mynode.Size = e.Size;
            addflow.AddNode(mynode);
            mynode.IsSelected = true;
        }


        void addflow_DoubleClick(object sender, EventArgs e) {
		    EnterCustomData();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		void InitializeComponent() {
			splitContainer1 = new SplitContainer();
			addflow = new AddFlow();
			label1 = new Label();
			tableLayoutPanel = new TableLayoutPanel();
			buttonNodeCustomData = new Button();
			((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			tableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// 
			// splitContainer1
			// 
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Orientation = Orientation.Horizontal;
			splitContainer1.Panel1.Controls.Add(addflow);
			splitContainer1.Panel2.Controls.Add(label1);
			splitContainer1.Panel2.Controls.Add(tableLayoutPanel);
			splitContainer1.Size = new Size(800, 450);
			splitContainer1.SplitterDistance = 390;
			splitContainer1.TabIndex = 6;
			// 
			// addflow
			// 
			addflow.Location = new Point(0, 0);
			addflow.Name = "addflow";
			addflow.PinColor1 = Color.White;
			addflow.PinColor2 = Color.DarkGray;
			addflow.PinDrawColor = Color.DarkGray;
			addflow.Size = new Size(625, 288);
			addflow.TabIndex = 0;
			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);
			addflow.BeforeAddNode += new AddFlow.BeforeAddNodeEventHandler(addflow_BeforeAddNode);
			addflow.DoubleClick += new EventHandler(addflow_DoubleClick);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(0, 0);
			label1.Margin = new Padding(0);
			label1.Name = "label1";
			label1.Size = new Size(35, 13);
			label1.TabIndex = 1;
			label1.Text = "label1";
			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.ColumnCount = 8;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 128F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 92F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 24F));
			tableLayoutPanel.Controls.Add(buttonNodeCustomData, 0, 0);
			tableLayoutPanel.Location = new Point(3, 26);
			tableLayoutPanel.Name = "tableLayoutPanel";
			tableLayoutPanel.RowCount = 1;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			tableLayoutPanel.Size = new Size(794, 30);
			tableLayoutPanel.TabIndex = 0;
			// 
			// buttonNodeCustomData
			// 
			buttonNodeCustomData.Dock = DockStyle.Fill;
			buttonNodeCustomData.Location = new Point(3, 3);
			buttonNodeCustomData.Name = "buttonNodeCustomData";
			buttonNodeCustomData.Size = new Size(122, 24);
			buttonNodeCustomData.TabIndex = 10;
			buttonNodeCustomData.Text = "Node custom data...";
			buttonNodeCustomData.UseVisualStyleBackColor = true;
			buttonNodeCustomData.Click += new EventHandler(buttonNodeCustomData_Click);
			// 
			// DeriveNodePanel
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(splitContainer1);
			Name = "DeriveNodePanel";
			Size = new Size(800, 450);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel2.ResumeLayout(false);
			splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			tableLayoutPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}//class




	/// <summary>
	/// Represents a simple node with custom fields.
	/// </summary>
	class MyNode : Node {
		/// <summary>
		/// Initial creation of a MyNode object.
		/// </summary>
		/// <param name="defnode">Default node copying its graphical properties.</param>
		/// <param name="author">For custom use.</param>
		/// <param name="comment">For custom use.</param>
		public MyNode(Node defnode, string author, string comment)
			: base(0,0,0,0,"",defnode) {
			Author = author;
			Comment = comment;
		}

		public string Author { get; set; }

		public string Comment { get; set; }
	}



	/// <summary>
	/// Implements undo/redo operations.
	/// </summary>
	class MyTask : Task {
		MyNode mynode;
        string oldAuthor;
        string oldComment;

		/// <summary>
		/// Hide the default constructor of type Task.
		/// </summary>
		MyTask() {
		}

		/// <summary>
		/// Initial creation of a MyTask object.
		/// </summary>
		/// <param name="mynode">The MyNode object being modified.</param>
		internal MyTask(MyNode mynode) {
			Code = (Norritia.Flow.Action)1001;

			this.mynode = mynode;
			oldAuthor = this.mynode.Author;
			oldComment = this.mynode.Comment;
		}

		/// <summary>
		/// Redoes an operation that was undone.
		/// </summary>
		public override void Redo() {
			Undo();
		}

		/// <summary>
		/// Reverses an operation on a MyNode object.
		/// </summary>
		public override void Undo() {
			var newAuthor = mynode.Author;
			var newComment = mynode.Comment;
			mynode.Author = oldAuthor;
			mynode.Comment = oldComment;
			oldAuthor = newAuthor;
			oldComment = newComment;
		}
	}
}
