/*
 * Base input form for an analysis: it loads the region mapping when built and leaves input
 * handling to subclass overrides.
 */
using System.Drawing;
using System.Windows.Forms;
using Forms = System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	public class AnalyserControl : UserControl
	{
		protected RegionMapping rm;

		public AnalyserControl()
		{
			InitializeComponent();
			rm = RegionMappingAccess.Data;
		}

		/// <summary>
		/// Returning null makes the parameterless Analyser.Calculate return null unless a subclass
		/// overrides this.
		/// </summary>
		public virtual AnalysisInput GetInput()
		{
			return null;
		}
		public virtual void ResetInputForm()
		{
		}
		public virtual void FillInputForm(AnalysisInput ai)
		{
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.BackColor = SystemColors.Control;
			this.Name = "AnalyserControl";
			this.Size = new Size(360, 192);
		}
	}
}
