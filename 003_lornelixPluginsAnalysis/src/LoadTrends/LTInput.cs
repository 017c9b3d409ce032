/*
 * Carries one load-trends request: the base date range plus the chosen load, period and statistic,
 * each settable after construction. The class is marked Serializable.
 */
using System;

using lornelix.Plugins;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.LoadTrends
{
	/// <summary>
	/// Summary description for LTInput.
	/// </summary>
	[Serializable]
	public class LTInput : AnalysisInput
	{
		protected StatisticType statisticType;
		protected lornelix.Plugins.LoadProfiles.Load load;
		protected AnalysisPeriodType period;

		/// <summary>
		/// The values are stored as given. LoadTrendsControl.GetInput swaps the dates first, so
		/// start is never later than end.
		/// </summary>
		public LTInput(DateTime startDate, DateTime endDate, lornelix.Plugins.LoadProfiles.Load load, AnalysisPeriodType period, StatisticType statisticType)
			: base(startDate, endDate)
		{
			this.load = load;
			this.period = period;
			this.statisticType = statisticType;
		}

		public lornelix.Plugins.LoadProfiles.Load Load
		{
			get { return load; }
			set { load = value; }
		}

		public AnalysisPeriodType Period
		{
			get { return period; }
			set { period = value; }
		}

		public StatisticType Statistic
		{
			get { return statisticType; }
			set { statisticType = value; }
		}
	}
}
