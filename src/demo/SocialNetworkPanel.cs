/*
 * Builds a diagram of eleven named nodes joined by links inside an AddFlow control, with a notice
 * label below it in a horizontal split. The constructor runs the designer setup first, then
 * CreateDiagram configures the control and adds nodes, then links that pick nodes by their
 * position in Items. Selection changes in the diagram are forwarded to the Mainform held in Form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;
namespace demo 
{
	public class SocialNetworkPanel : UserControl 
	{
		private IContainer components;

		private SplitContainer splitContainer1;

		private AddFlow addflow;

		private Label label1;
		
        public SocialNetworkPanel()
        {                        
            InitializeComponent();

            Dock= DockStyle.Fill;
            
            label1.Text = "Notice that you cannot stretch a link here. However you can change the origin node or the destination node of each link.";
            label1.AutoSize = true;
            // Must come after InitializeComponent, which creates addflow; settings such as
            // PinDrawColor here then replace the designer's DarkGray.
            CreateDiagram(addflow);
        }
	
		
		public AddFlow AddFlow
		{
			get
			{
				return addflow;
			}
		}

		public Form Form
		{
			get;
			set;
		}
		
		private void CreateDiagram(AddFlow addflow)
		{
			addflow.Dock= DockStyle.Fill;
			addflow.AutoScroll= true;
			addflow.BackColor= SystemColors.Window;
			addflow.PageUnit= GraphicsUnit.Point;
			addflow.GridDraw = true;
			addflow.GridSnap = true;
			addflow.GridStyle = GridStyle.Cross;
			addflow.GridColor = Color.Silver;
			addflow.GridSize = new Size(20, 20);
			addflow.PinDrawColor = Color.Blue;
			// Together with IsStretchable below, this matches the label text: items keep their
			// size and links can't be stretched.
			addflow.CanSizeItems = false;
			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler(addflow_SelectionChange);

			addflow.NodeModel.ShapeFamily = ShapeFamily.Ellipse;
			addflow.NodeModel.DrawColor= Color.Transparent;//デフォルトでは矩形の枠は描かない。
		
			addflow.LinkModel.IsStretchable = false;
			addflow.LinkModel.DrawColor = Color.Green;
						
			addflow.AddNode( new Node(330f, 150f, 32f, 11f,"Johnny", addflow));
			addflow.AddNode( new Node(400f, 300f, 36f, 11f,"Robert", addflow));
			addflow.AddNode( new Node(480f, 150f, 40f, 11f,"Christian", addflow));
			addflow.AddNode( new Node(550f, 300f, 36f, 11f,"Ibrahim", addflow));
			addflow.AddNode( new Node(20f, 310f, 32f, 11f,"Ayako", addflow));
			addflow.AddNode( new Node(330f, 410f, 30f, 11f,"David", addflow));
			addflow.AddNode( new Node(220f, 280f, 36f, 11f,"Aurelia", addflow));
			addflow.AddNode( new Node(120f, 170f, 40f, 11f,"Elisabeth", addflow));
			addflow.AddNode( new Node(240f, 50f, 36f, 11f,"Patrick", addflow));
			addflow.AddNode( new Node(120f, 410f, 34f, 11f,"Dimitri", addflow));
			addflow.AddNode( new Node(400f, 20f, 32f, 11f,"Diana", addflow));

			// The indices below are positions in this array, so if Items keeps the order of
			// addition, a[4] is Ayako and a[10] is Diana; reordering the AddNode calls changes
			// which nodes are recolored and linked.
			Node[] a= addflow.Items.OfType<Node>().ToArray();
			
			a[4].TextColor = Color.Blue;
			a[6].TextColor = Color.Blue;
			a[7].TextColor = Color.Blue;
			a[10].TextColor = Color.Blue;
			
			AddLink(addflow, a[0], a[1]);
			AddLink(addflow, a[0], a[2]);
			AddLink(addflow, a[0], a[8]);
			AddLink(addflow, a[1], a[6]);
			AddLink(addflow, a[2], a[1]);
			AddLink(addflow, a[2], a[3]);
			AddLink(addflow, a[3], a[1]);
			AddLink(addflow, a[1], a[5]);
			AddLink(addflow, a[1], a[5]);
			AddLink(addflow, a[5], a[6]);
			AddLink(addflow, a[6], a[0]);
			AddLink(addflow, a[7], a[4]);
			AddLink(addflow, a[7], a[6]);
			AddLink(addflow, a[8], a[7]);
			AddLink(addflow, a[9], a[4]);
			AddLink(addflow, a[9], a[5]);
			AddLink(addflow, a[10], a[0]);
			AddLink(addflow, a[10], a[2]);
			AddLink(addflow, a[10], a[8]);

			// Counting AddLink calls from zero under the same ordering, l[3] is a[1] to a[6] and
			// l[12] is a[7] to a[6], so adding or removing a call above shifts which links turn
			// brown.
			Link[] l= addflow.Items.OfType<Link>().ToArray();
			
			l[3].Thickness = 2;
			l[3].DrawColor = Color.Brown;
			l[12].Thickness = 2;
			l[12].DrawColor = Color.Brown;
			l[13].Thickness = 2;
			l[13].DrawColor = Color.Brown;
			l[17].Thickness = 2;
			l[17].DrawColor = Color.Brown;

			
		}

		private Link AddLink(AddFlow addflow, Node org, Node dst)
		{
			Link link = new Link(org, dst, null, addflow);
			addflow.AddLink(link);
			return link;
		}
		
		/// <summary>
		/// Form must be set to a Mainform before the user selects anything, because a null or other
		/// Form makes the as cast yield null and the call throw NullReferenceException.
		/// </summary>
		private void addflow_SelectionChange(object sender, SelectionChangeArgs e)
		{
			(this.Form as Mainform).SelectionChangeHandle(sender as AddFlow);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Layout is suspended while properties are set and resumed at the end, so the controls are
		/// laid out once rather than after each change.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocialNetworkPanel));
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
            this.addflow.CaptionModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addflow.CaptionModel.IsEditable = true;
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
            this.addflow.NodeModel.IsEditable = true;
            this.addflow.NodeModel.Location = ((System.Drawing.PointF)(resources.GetObject("resource.Location1")));
            this.addflow.NodeModel.ShadowSize = new System.Drawing.Size(8, 8);
            this.addflow.NodeModel.Size = new System.Drawing.SizeF(0F, 0F);
            this.addflow.NodeModel.Tag = null;
            this.addflow.NodeModel.Thickness = 1F;
            this.addflow.NodeModel.ZOrder = -1;
            this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
            this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
            this.addflow.RemovePointDistance = 6F;
            this.addflow.Size = new System.Drawing.Size(645, 267);
            this.addflow.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // SocialNetworkPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SocialNetworkPanel";
            this.Size = new System.Drawing.Size(800, 450);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
	}
}
