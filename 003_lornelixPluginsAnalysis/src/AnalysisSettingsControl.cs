using System.ComponentModel;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Has no child controls of its own. Only the components container is created and later
	/// disposed.
	/// </summary>
	public class AnalysisSettingsControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;

		public AnalysisSettingsControl()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on the disposing path, not from a finaliser.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
