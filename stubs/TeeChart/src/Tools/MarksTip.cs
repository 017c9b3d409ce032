// Stand-in for Steema TeeChart (a commercial chart control no registry serves): chart tools. Only
// MarksTip is used; its settings are stored (no hover tips are shown).
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
	public enum MarksTipMouseAction { Move }

	public abstract class Tool
	{
		public Series Series { get; set; }
	}

	public class MarksTip : Tool
	{
		public MarksTip() { }

		/// <summary>Creates the tool and adds it to the chart's tools.</summary>
		public MarksTip(Chart chart)
		{
			chart.Tools.Add(this);
		}

		public MarksStyles Style { get; set; } = MarksStyles.Label;
		public int MouseDelay { get; set; } = 500;
		public int HideDelay { get; set; } = 4000;
		public MarksTipMouseAction MouseAction { get; set; }
	}
}
