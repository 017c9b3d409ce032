namespace lornelix.Plugins.Analysis.PriceDuration
{
	/// <summary>
	/// Help page of the Duration (Market) analyser, shown by the Help button; laid out by HelpPageBase.
	/// </summary>
	public class PD_Welcome : HelpPageBase
	{
		public PD_Welcome() : base("Duration (Market)",
			@"   This Analysis tool shows for how many hours a market value of a region (the 30 minute price, demand or available generation, actual or pre-dispatch) has fallen within each of a set of bands between a lower and an upper bound.",
			@"   The bounds can be specified or taken from the lowest and highest values in the data, and the data is grouped into either a fixed number of bands or bands of a given size. The Query contains a single Graph. Each Input creates one bar series with a bar for every band, plus a bar for the hours below the lower bound and one for the hours above the upper bound.",
			"bars")
		{
		}
	}
}
