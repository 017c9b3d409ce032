/*
 * A tab page hosting one analyser sheet control, docked to fill the page and exposed to callers.
 */
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
	public class tabp_AnalyserSheet : TabPage
	{
		private usrc_AnalyserSheet	_usrcAnalyserSheet;

		public tabp_AnalyserSheet(usrc_AnalyserSheet sheet)			
		{
			_usrcAnalyserSheet = sheet;
			this.Controls.Add( _usrcAnalyserSheet );
			_usrcAnalyserSheet.Dock = DockStyle.Fill;
		}

		public usrc_AnalyserSheet usrcAnalyserSheet
		{
			get { return _usrcAnalyserSheet; }
		}
	}
}
