/*
 * A Windows Forms user control that draws a sample directed graph in an AddFlow diagram and
 * arranges it with a hierarchic layout. The constructor builds the designer controls, fills the
 * parameter boxes with defaults, and then creates sixteen lettered nodes, one extra ellipse node
 * and the links between them. Pressing the layout button reads the margins, distances, layer width
 * and orientation from those boxes and passes them to LayoutFlow.HierarchicLayout inside one
 * TaskManager action. Selection changes in the diagram are passed on to the host form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norritia.Flow;
using Norritia.Flow.Layout;

namespace demo
{
	public class HierarchicPanel : UserControl
	{
		public HierarchicPanel()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
			// These are the default layout parameters, and buttonLayout_Click parses them, so each
			// must stay a valid number; the layer width must also be a whole number.
			textBoxXMargin.Text = "20";
			textBoxYMargin.Text = "20";
			textBoxLayerDistance.Text = "50";
			textBoxVertexDistance.Text = "50";
			textBoxLayerWidth.Text = "0";
			comboBoxOrientation.SelectedIndex = 0;

			// This call must come after InitializeComponent, because that is where addflow is
			// created.
			CreateDiagram( addflow );
		}

		public AddFlow AddFlow
		{ get { return addflow; } }

		public Form Form { get; set; }
		
		void CreateDiagram( AddFlow addflow )
		{
			addflow.Dock       = DockStyle.Fill;
			addflow.AutoScroll = true;
			addflow.BackColor  = SystemColors.Window;
			// The node positions and sizes given below are in points.
			addflow.PageUnit   = GraphicsUnit.Point;

			addflow.PinDrawColor = Color.Blue;
			addflow.SelectionChange += new AddFlow.SelectionChangeEventHandler( addflow_SelectionChange );

			// These settings are made before any node is created, and the ellipse node below
			// overrides its own fill and gradient colors.
			addflow.NodeModel.GradientMode  = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			addflow.NodeModel.FillColor     = Color.Red   ;
			addflow.NodeModel.GradientColor = Color.Yellow;
			addflow.NodeModel.ShapeFamily   = ShapeFamily.Rectangle;

			AddNode( addflow, 111.5f,  16, 30, 30, "a" );
			AddNode( addflow,  63.5f,  64, 30, 30, "b" );
			AddNode( addflow, 111.5f,  64, 30, 30, "c" );
			AddNode( addflow, 155.5f, 83.75f, 30, 30, "d" );
			AddNode( addflow, 111.5f, 112, 30, 30, "e" );
			AddNode( addflow, 239.5f,  32, 30, 30, "f" );
			AddNode( addflow, 347.5f,  32, 30, 30, "g" );
			AddNode( addflow,  31.5f, 160, 30, 30, "h" );
			AddNode( addflow,  99.5f, 200, 30, 30, "i" );
			AddNode( addflow, 287.5f, 180, 30, 30, "j" );
			AddNode( addflow, 175.5f, 160, 30, 30, "k" );
			AddNode( addflow,  39.5f, 228, 30, 30, "l" );
			AddNode( addflow, 175.5f, 208, 30, 30, "m" );
			AddNode( addflow, 140,    276, 30, 30, "n" );
			AddNode( addflow, 224,    296, 30, 30, "o" );
			AddNode( addflow, 344,    236, 30, 30, "p" );

			// This node is added after the sixteen lettered nodes, so it takes index 16 in nodes,
			// and no link below uses it.
			var node = new Node( 400, 200, 140, 30, "this node is ignored by the layout", addflow );
			node.ShapeFamily = ShapeFamily.Ellipse;
			node.FillColor = Color.White;
			node.GradientColor = Color.White;
			// The value is stored as the string "true", not as a bool.
			node.Properties["IsExcludedFromLayout"].Value = "true";
			addflow.AddNode( node );

			// The link indexes count on Items listing nodes in the order they were added, so
			// nodes[0] is "a" and nodes[15] is "p".
			var nodes = addflow.Items.OfType<Node>().ToArray();

			AddLink( addflow, nodes[0], nodes[ 1] );
			AddLink( addflow, nodes[0], nodes[ 2] );
			AddLink( addflow, nodes[0], nodes[ 3] );
			AddLink( addflow, nodes[0], nodes[ 5] );
			AddLink( addflow, nodes[3], nodes[ 5] );
			AddLink( addflow, nodes[3], nodes[ 6] );
			AddLink( addflow, nodes[1], nodes[ 7] );
			AddLink( addflow, nodes[2], nodes[ 4] );
			AddLink( addflow, nodes[4], nodes[ 7] );
			AddLink( addflow, nodes[4], nodes[ 8] );
			AddLink( addflow, nodes[4], nodes[ 9] );
			AddLink( addflow, nodes[4], nodes[10] );
			AddLink( addflow, nodes[5], nodes[ 9] );
			AddLink( addflow, nodes[6], nodes[15] );
			AddLink( addflow, nodes[10], nodes[12] );
			AddLink( addflow, nodes[12], nodes[15] );
			AddLink( addflow, nodes[12], nodes[14] );
			AddLink( addflow, nodes[10], nodes[13] );
			AddLink( addflow, nodes[ 9], nodes[14] );
			AddLink( addflow, nodes[ 7], nodes[11] );
			AddLink( addflow, nodes[ 8], nodes[11] );
			AddLink( addflow, nodes[11], nodes[13] );
			AddLink( addflow, nodes[ 6], nodes[ 9] );
		}

		Node AddNode( AddFlow addflow, float left, float top, float width, float height, string text )
		{
			var node = new Node( left, top, width, height, text, addflow );
			addflow.AddNode( node );
			return node;
		}

		Link AddLink( AddFlow addflow, Node org, Node dst )
		{
			var link = new Link( org, dst, null, addflow );
			addflow.AddLink( link );
			return link;
		}

		/// <summary>
		/// The change is forwarded to the host form, so Form must be set to a Mainform before any
		/// selection changes.
		/// </summary>
		void addflow_SelectionChange( object sender, SelectionChangeArgs e )
		{
			(Form as Mainform).SelectionChangeHandle( sender as AddFlow );
		}

		private void buttonLayout_Click( object sender, EventArgs e )
		{
			// BeginAction and EndAction bracket the layout, and EndAction sits after the catch so
			// it runs whether parsing and layout succeed or throw.
			addflow.TaskManager.BeginAction( 1002 );
			try
			{
				// Parsing runs inside the try, so empty or non-numeric text is shown by the catch
				// below; the action then holds nothing and adds no undo step.
				float xMargin        = float.Parse( textBoxXMargin        .Text );
				// float.Parse uses the current culture, so which decimal separator is accepted
				// depends on the system settings.
				float yMargin        = float.Parse( textBoxYMargin        .Text );
				float vertexDistance = float.Parse( textBoxVertexDistance .Text );
				float layerDistance  = float.Parse( textBoxLayerDistance  .Text );
				// The layer width is parsed as an integer, so text such as "2.5" throws here and
				// is reported by the catch.
				int   layerWidth     = int.Parse  ( textBoxLayerWidth     .Text );
				// The combo items North, East, South and West sit at indices 0 to 3, so the enum's
				// values must follow that order; choosing "South", for example, casts index 2.
				var orientation = (Norritia.Flow.Layout.Orientation)comboBoxOrientation.SelectedIndex;

				LayoutFlow.HierarchicLayout( 
					addflow,
					layerDistance,
					vertexDistance,
					orientation,
					new SizeF( xMargin, yMargin ),
					layerWidth
					);
			}
			catch ( Exception ex )
			{
				MessageBox.Show( ex.Message );
			}
			addflow.TaskManager.EndAction();
		}

		/// <summary>
		/// Designer components are disposed only when this is called from Dispose(), not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if ( disposing && (components != null) ) 
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( HierarchicPanel ) );
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.addflow = new Norritia.Flow.AddFlow();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonLayout = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxXMargin = new System.Windows.Forms.TextBox();
			this.textBoxYMargin = new System.Windows.Forms.TextBox();
			this.textBoxLayerDistance = new System.Windows.Forms.TextBox();
			this.textBoxVertexDistance = new System.Windows.Forms.TextBox();
			this.textBoxLayerWidth = new System.Windows.Forms.TextBox();
			this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point( 0, 0 );
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this.addflow );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this.tableLayoutPanel );
			this.splitContainer1.Size = new System.Drawing.Size( 800, 450 );
			this.splitContainer1.SplitterDistance = 380;
			this.splitContainer1.TabIndex = 0;
			// 
			// addflow
			// 
			this.addflow.LinkSelectionAreaWidth = 6F;
			this.addflow.Location = new System.Drawing.Point( 0, 0 );
			this.addflow.Name = "addflow";
			this.addflow.NodeModel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.addflow.NodeModel.Location = ((System.Drawing.PointF)( resources.GetObject( "resource.Location" ) ));
			this.addflow.NodeModel.ShadowSize = new System.Drawing.Size( 8, 8 );
			this.addflow.NodeModel.Size = new System.Drawing.SizeF( 0F, 0F );
			this.addflow.NodeModel.Tag = null;
			this.addflow.NodeModel.Thickness = 1F;
			this.addflow.NodeModel.ZOrder = -1;
			this.addflow.PinColor2 = System.Drawing.Color.DarkGray;
			this.addflow.PinDrawColor = System.Drawing.Color.DarkGray;
			this.addflow.RemovePointDistance = 6F;
			this.addflow.Size = new System.Drawing.Size( 553, 263 );
			this.addflow.TabIndex = 0;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 7;
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 60F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 50F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 90F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 50F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 90F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 90F ) );
			this.tableLayoutPanel.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Absolute, 137F ) );
			this.tableLayoutPanel.Controls.Add( this.textBoxLayerDistance, 3, 0 );
			this.tableLayoutPanel.Controls.Add( this.label1, 0, 0 );
			this.tableLayoutPanel.Controls.Add( this.label2, 0, 1 );
			this.tableLayoutPanel.Controls.Add( this.label3, 2, 0 );
			this.tableLayoutPanel.Controls.Add( this.label4, 2, 1 );
			this.tableLayoutPanel.Controls.Add( this.buttonLayout, 6, 0 );
			this.tableLayoutPanel.Controls.Add( this.label5, 4, 1 );
			this.tableLayoutPanel.Controls.Add( this.label6, 4, 0 );
			this.tableLayoutPanel.Controls.Add( this.textBoxXMargin, 1, 0 );
			this.tableLayoutPanel.Controls.Add( this.textBoxYMargin, 1, 1 );
			this.tableLayoutPanel.Controls.Add( this.textBoxVertexDistance, 3, 1 );
			this.tableLayoutPanel.Controls.Add( this.textBoxLayerWidth, 5, 1 );
			this.tableLayoutPanel.Controls.Add( this.comboBoxOrientation, 5, 0 );
			this.tableLayoutPanel.Location = new System.Drawing.Point( 3, 3 );
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 2;
			this.tableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 30F ) );
			this.tableLayoutPanel.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 30F ) );
			this.tableLayoutPanel.Size = new System.Drawing.Size( 567, 60 );
			this.tableLayoutPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point( 8, 8 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 44, 13 );
			this.label1.TabIndex = 0;
			this.label1.Text = "xMargin";
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 8, 38 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 44, 13 );
			this.label2.TabIndex = 2;
			this.label2.Text = "yMargin";
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point( 116, 8 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 78, 13 );
			this.label3.TabIndex = 3;
			this.label3.Text = "Layer Distance";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point( 114, 38 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 82, 13 );
			this.label4.TabIndex = 4;
			this.label4.Text = "Vertex Distance";
			// 
			// buttonLayout
			// 
			this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonLayout.Location = new System.Drawing.Point( 433, 3 );
			this.buttonLayout.Name = "buttonLayout";
			this.buttonLayout.Size = new System.Drawing.Size( 131, 24 );
			this.buttonLayout.TabIndex = 1;
			this.buttonLayout.Text = "Hierarchical Layout";
			this.buttonLayout.UseVisualStyleBackColor = true;
			this.buttonLayout.Click += new System.EventHandler( this.buttonLayout_Click );
			// 
			// label5
			// 
			this.label5.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point( 263, 38 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 64, 13 );
			this.label5.TabIndex = 5;
			this.label5.Text = "Layer Width";
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point( 266, 8 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 58, 13 );
			this.label6.TabIndex = 6;
			this.label6.Text = "Orientation";
			// 
			// textBoxXMargin
			// 
			this.textBoxXMargin.Location = new System.Drawing.Point( 63, 3 );
			this.textBoxXMargin.Name = "textBoxXMargin";
			this.textBoxXMargin.Size = new System.Drawing.Size( 44, 20 );
			this.textBoxXMargin.TabIndex = 7;
			// 
			// textBoxYMargin
			// 
			this.textBoxYMargin.Location = new System.Drawing.Point( 63, 33 );
			this.textBoxYMargin.Name = "textBoxYMargin";
			this.textBoxYMargin.Size = new System.Drawing.Size( 44, 20 );
			this.textBoxYMargin.TabIndex = 8;
			// 
			// textBoxLayerDistance
			// 
			this.textBoxLayerDistance.Location = new System.Drawing.Point( 203, 3 );
			this.textBoxLayerDistance.Name = "textBoxLayerDistance";
			this.textBoxLayerDistance.Size = new System.Drawing.Size( 44, 20 );
			this.textBoxLayerDistance.TabIndex = 9;
			// 
			// textBoxVertexDistance
			// 
			this.textBoxVertexDistance.Location = new System.Drawing.Point( 203, 33 );
			this.textBoxVertexDistance.Name = "textBoxVertexDistance";
			this.textBoxVertexDistance.Size = new System.Drawing.Size( 44, 20 );
			this.textBoxVertexDistance.TabIndex = 10;
			// 
			// textBoxLayerWidth
			// 
			this.textBoxLayerWidth.Location = new System.Drawing.Point( 343, 33 );
			this.textBoxLayerWidth.Name = "textBoxLayerWidth";
			this.textBoxLayerWidth.Size = new System.Drawing.Size( 44, 20 );
			this.textBoxLayerWidth.TabIndex = 11;
			// 
			// comboBoxOrientation
			// 
			this.comboBoxOrientation.FormattingEnabled = true;
			this.comboBoxOrientation.Items.AddRange( new object[] {
            "North",
            "East",
            "South",
            "West"} );
			this.comboBoxOrientation.Location = new System.Drawing.Point( 343, 3 );
			this.comboBoxOrientation.Name = "comboBoxOrientation";
			this.comboBoxOrientation.Size = new System.Drawing.Size( 84, 21 );
			this.comboBoxOrientation.TabIndex = 12;
			// 
			// HierarchicPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.splitContainer1 );
			this.Name = "HierarchicPanel";
			this.Size = new System.Drawing.Size( 800, 450 );
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
			this.splitContainer1.ResumeLayout( false );
			this.tableLayoutPanel.ResumeLayout( false );
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		System.ComponentModel.IContainer components;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// This field is created in InitializeComponent, filled by CreateDiagram and exposed
		/// through the AddFlow property.
		/// </summary>
		private AddFlow addflow;
		private Button buttonLayout;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxLayerDistance;
		private System.Windows.Forms.TextBox textBoxXMargin;
		private System.Windows.Forms.TextBox textBoxYMargin;
		private System.Windows.Forms.TextBox textBoxVertexDistance;
		private System.Windows.Forms.TextBox textBoxLayerWidth;
		private System.Windows.Forms.ComboBox comboBoxOrientation;
	}
}
