/*
 * Builds a WinForms panel that draws one link per LinkArrowStyle value, each showing that style's
 * arrow at its start, middle and end, with a caption naming the style. The constructor runs
 * InitializeComponent first, which creates the split container, the AddFlow diagram in the top
 * pane and the label in the bottom pane. It then sets the label text and fills the diagram through
 * CreateDiagram.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norritia.Flow;
using Norritia.Geometries;

namespace demo
{
	/// <summary>
	/// Panel for the link arrows demo: one link for each arrow style.
	/// </summary>
	public class ArrowsPanel : UserControl
	{
		private IContainer components;
		private SplitContainer splitContainer1;
		private AddFlow addflow;
		private Label label1;

		#region Constructors and destructors

		public ArrowsPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;

			label1.Text = "One link for each LinkArrowStyle, named in its caption. The path PredefinedGeometry.GetLinkArrowStyle gives for the style\nis the link's ArrowOrg, ArrowMid and ArrowDst, with IsArrowOrg, IsArrowMid and IsArrowDst true.";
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

		/// <summary>
		/// Passes the diagram to the panel's Form, cast to Mainform, so Form must be set to a
		/// Mainform before the user selects anything.
		/// </summary>
		void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(Form as Mainform).SelectionChangeHandle(sender as AddFlow);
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
			addflow.NodeModel.FillColor = Color.LightSteelBlue;
			addflow.NodeModel.GradientColor = Color.LightSteelBlue;
			addflow.NodeModel.ShapeFamily = ShapeFamily.Ellipse;
			addflow.LinkModel.DrawColor = Color.Navy;
			addflow.LinkModel.FillColor = Color.LightSteelBlue;
			addflow.CaptionModel.DrawColor = Color.Transparent;
			addflow.CaptionModel.FillColor = Color.Transparent;
			addflow.CaptionModel.GradientColor = Color.Transparent;

			// Two columns of eight rows. Each link goes right from a small node to another, and
			// its caption, owned by the link, sits above the middle of the line.
			LinkArrowStyle[] styles = (LinkArrowStyle[])Enum.GetValues(typeof(LinkArrowStyle));
			for (int i = 0; i < styles.Length; i++)
			{
				// i / 8 is integer division, so column 0 fills eight rows before column 1 starts.
				// For example, i = 9 gives x = 30 + 1 * 400 = 430 and y = 30 + 1 * 50 = 80.
				float x = 30 + i / 8 * 400;
				float y = 30 + i % 8 * 50;
				Node org = new Node(x, y, 20, 20, null, addflow);
				Node dst = new Node(x + 300, y, 20, 20, null, addflow);
				addflow.AddNode(org);
				addflow.AddNode(dst);

				// Each end gets a path of its own.
				Link link = new Link(org, dst, null, addflow);
				link.ArrowOrg = PredefinedGeometry.GetLinkArrowStyle(styles[i], 14, 7);
				link.ArrowMid = PredefinedGeometry.GetLinkArrowStyle(styles[i], 14, 7);
				link.ArrowDst = PredefinedGeometry.GetLinkArrowStyle(styles[i], 14, 7);
				link.IsArrowOrg = true;
				link.IsArrowMid = true;
				link.IsArrowDst = true;
				addflow.AddLink(link);

				// The caption spans x + 90 to x + 230, so it is centred on x + 160, midway between
				// the node centres x + 10 and x + 310. At y - 14 with height 16, its bottom sits 2
				// pixels above the nodes.
				addflow.AddCaption(new Caption(x + 90, y - 14, 140, 16, styles[i].ToString(), link, addflow));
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
			this.addflow.Size = new System.Drawing.Size(800, 380);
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
			// ArrowsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "ArrowsPanel";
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
