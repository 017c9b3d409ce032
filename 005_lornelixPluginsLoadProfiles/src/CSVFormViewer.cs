/*
 * Opens a read-only window titled with the load's id, whose grid fills the window and is bound to
 * the first table of the load's LData.
 */
using System;
using System.Windows.Forms;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// Shows the stored readings of a CSV load ("View Current Data" on the edit tab).
	/// </summary>
	public class CSVFormViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dgLoadData;

		public CSVFormViewer(LoadProfileInput load)
		{
			InitializeComponent();
			this.Text = "pelriTro myLoads - " + load.LoadDetails.LoadId;
			// Only Tables[0] is shown. InitializeComponent must run first, because it creates the
			// grid that this line binds.
			this.dgLoadData.DataSource = load.LData.Tables[0];
		}

		private void InitializeComponent()
		{
			this.dgLoadData = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dgLoadData)).BeginInit();
			this.SuspendLayout();
			// 
			// dgLoadData
			// 
			this.dgLoadData.CaptionVisible = false;
			this.dgLoadData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgLoadData.Name = "dgLoadData";
			this.dgLoadData.ReadOnly = true;
			// 
			// CSVFormViewer
			// 
			this.ClientSize = new System.Drawing.Size(400, 500);
			this.Controls.Add(this.dgLoadData);
			this.Name = "CSVFormViewer";
			((System.ComponentModel.ISupportInitialize)(this.dgLoadData)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
