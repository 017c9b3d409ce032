using System;
using System.Drawing;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Non-modal window that shows the help (welcome) page of an analyser. AnalysisInterface keeps
	/// one instance and only hides it when it is closed.
	/// </summary>
	public class frm_HelpPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlHelp;

		public frm_HelpPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the given help control in place of the previous one. Analysers without a help
		/// page pass null, which leaves the window empty.
		/// </summary>
		public void LoadHelpControl(UserControl c)
		{
			pnlHelp.Controls.Clear();
			if (c != null)
			{
				c.Dock = DockStyle.Fill;
				pnlHelp.Controls.Add(c);
			}
		}

		private void InitializeComponent()
		{
			this.pnlHelp = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlHelp
			// 
			this.pnlHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHelp.Location = new System.Drawing.Point(0, 0);
			this.pnlHelp.Name = "pnlHelp";
			this.pnlHelp.Size = new System.Drawing.Size(880, 600);
			this.pnlHelp.TabIndex = 0;
			// 
			// frm_HelpPage
			// 
			this.ClientSize = new System.Drawing.Size(880, 600);
			this.Controls.Add(this.pnlHelp);
			this.Name = "frm_HelpPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Analysis Help";
			this.ResumeLayout(false);
		}
	}
}
