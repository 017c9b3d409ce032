using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Modal dialog that asks for the name of a query or an input. The prompt is shown above a text
	/// box prefilled with sName; OK returns DialogResult.OK unless the name is empty.
	/// </summary>
	public class frm_NameInput : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frm_NameInput()
		{
			InitializeComponent();
		}

		public frm_NameInput(string prompt) : this()
		{
			lblPrompt.Text = prompt;
		}

		/// <summary>
		/// The name shown in, and read back from, the text box.
		/// </summary>
		public string sName
		{
			get { return txtName.Text; }
			set { txtName.Text = value; }
		}

		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new System.Drawing.Point(8, 8);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(376, 40);
			this.lblPrompt.Text = "Please enter a name.";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(8, 56);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(376, 20);
			this.txtName.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(224, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(309, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frm_NameInput
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 120);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblPrompt);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_NameInput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Name";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// An empty name is refused with a message and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (sName.Trim().Length == 0)
			{
				MessageBox.Show(this, "Please enter a name.", "Name Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
