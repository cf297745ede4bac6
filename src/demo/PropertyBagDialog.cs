using System.ComponentModel;
using System.Windows.Forms;

namespace demo
{
	/// <summary>
	/// Dialog of the property bag demo: edits the Author and the Comment of a node.
	/// </summary>
	public class PropertyBagDialog : Form
	{
		private IContainer components;
		private Label labelAuthor;
		private Label labelComment;
		private TextBox textBoxAuthor;
		private TextBox textBoxComment;
		private Button buttonOK;
		private Button buttonCancel;

		public PropertyBagDialog()
		{
			InitializeComponent();
		}

		/// <summary>Gets or sets the text of the Author box</summary>
		public string Author
		{
			get { return textBoxAuthor.Text; }
			set { textBoxAuthor.Text = value; }
		}

		/// <summary>Gets or sets the text of the Comment box</summary>
		public string Comment
		{
			get { return textBoxComment.Text; }
			set { textBoxComment.Text = value; }
		}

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
			this.labelAuthor = new System.Windows.Forms.Label();
			this.labelComment = new System.Windows.Forms.Label();
			this.textBoxAuthor = new System.Windows.Forms.TextBox();
			this.textBoxComment = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelAuthor
			// 
			this.labelAuthor.AutoSize = true;
			this.labelAuthor.Location = new System.Drawing.Point(12, 15);
			this.labelAuthor.Name = "labelAuthor";
			this.labelAuthor.Size = new System.Drawing.Size(38, 13);
			this.labelAuthor.TabIndex = 0;
			this.labelAuthor.Text = "Author";
			// 
			// textBoxAuthor
			// 
			this.textBoxAuthor.Location = new System.Drawing.Point(80, 12);
			this.textBoxAuthor.Name = "textBoxAuthor";
			this.textBoxAuthor.Size = new System.Drawing.Size(240, 20);
			this.textBoxAuthor.TabIndex = 1;
			// 
			// labelComment
			// 
			this.labelComment.AutoSize = true;
			this.labelComment.Location = new System.Drawing.Point(12, 45);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new System.Drawing.Size(51, 13);
			this.labelComment.TabIndex = 2;
			this.labelComment.Text = "Comment";
			// 
			// textBoxComment
			// 
			this.textBoxComment.Location = new System.Drawing.Point(80, 42);
			this.textBoxComment.Multiline = true;
			this.textBoxComment.Name = "textBoxComment";
			this.textBoxComment.Size = new System.Drawing.Size(240, 80);
			this.textBoxComment.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(164, 134);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(245, 134);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// PropertyBagDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(334, 169);
			this.Controls.Add(this.labelAuthor);
			this.Controls.Add(this.textBoxAuthor);
			this.Controls.Add(this.labelComment);
			this.Controls.Add(this.textBoxComment);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PropertyBagDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Node properties";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
