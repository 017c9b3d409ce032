using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Small progress window shown while the inputs of a loaded query are calculated. The caller
	/// never calls Show, so the window shows itself when it is created; Dispose closes it.
	/// </summary>
	public class frm_Progress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.ProgressBar pbProgress;

		public frm_Progress(int maximum)
		{
			InitializeComponent();
			pbProgress.Maximum = maximum;
			Show();
		}

		/// <summary>
		/// Shows the text and moves the bar to value (1 to maximum).
		/// </summary>
		public void UpdateProgress(string text, int value)
		{
			lblProgress.Text = text;
			pbProgress.Value = Math.Min(value, pbProgress.Maximum);
			Refresh();
		}

		private void InitializeComponent()
		{
			this.lblProgress = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(8, 8);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(376, 20);
			this.lblProgress.Text = "Loading Query...";
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(8, 32);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(376, 20);
			// 
			// frm_Progress
			// 
			this.ClientSize = new System.Drawing.Size(392, 64);
			this.ControlBox = false;
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.lblProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frm_Progress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Loading Query";
			this.ResumeLayout(false);
		}
	}
}
