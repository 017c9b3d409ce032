using System;

namespace lornelix.Plugins.Analysis.DataTrends
{
	/// <summary>
	/// Input of the Trends (Market) analyser. Serializable, so a query can be saved to a .dsd file
	/// and loaded back.
	/// </summary>
	[Serializable()]
	public class DTInput : AnalysisInput
	{
		private string region;
		private DataTrendsType dataType;
		private AnalysisPeriodType period;
		private StatisticType statistic;

		public DTInput(DateTime startDate, DateTime endDate, string region, DataTrendsType dataType, AnalysisPeriodType period, StatisticType statistic) : base(startDate, endDate)
		{
			this.region = region;
			this.dataType = dataType;
			this.period = period;
			this.statistic = statistic;
		}

		public string Region
		{
			get { return region; }
		}

		public DataTrendsType DataType
		{
			get { return dataType; }
		}

		public AnalysisPeriodType Period
		{
			get { return period; }
		}

		public StatisticType Statistic
		{
			get { return statistic; }
		}
	}
}
