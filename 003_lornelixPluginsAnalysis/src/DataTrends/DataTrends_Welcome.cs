namespace lornelix.Plugins.Analysis.DataTrends
{
	/// <summary>
	/// Help page of the Trends (Market) analyser, shown by the Help button; laid out by HelpPageBase.
	/// </summary>
	public class DataTrends_Welcome : HelpPageBase
	{
		public DataTrends_Welcome() : base("Trends (Market)",
			@"   This Analysis tool shows how market data for a region has moved over time: the price, demand or available generation, actual or pre-dispatch, as 30 minute or 5 minute data. The data can be shown raw, or as the total, average, minimum, maximum or standard deviation for each half hour, day, week, month or year.",
			@"   Each Input reads like the sentence ""Show me the raw 30 minute price in New South Wales between ... and ..."". The Query contains a single Graph. Each Input creates one line on the Graph: prices are drawn against the left axis ($/MWh) and demand and generation against the right axis (MW). If the start date is after the end date, the two dates are swapped.",
			"line")
		{
		}
	}
}
