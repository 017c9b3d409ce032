namespace lornelix.Plugins.Analysis.PredispatchVariance
{
	/// <summary>
	/// Help page of the Predispatch Convergence analyser, shown by the Help button; laid out by HelpPageBase.
	/// </summary>
	public class PV_Welcome : HelpPageBase
	{
		public PV_Welcome() : base("Predispatch Convergence",
			@"   This Analysis tool shows how the pre-dispatch price forecast for one trading period in a region has changed over the successive pre-dispatch runs of the two days before it, and how it compares with the spot price of that trading period.",
			@"   The Query contains a single Graph, drawn against the pre-dispatch run period. Each Input shows the spot price of the trading period as a point, the base pre-dispatch forecast, the trending estimate of the trading price and a line for each pre-dispatch price sensitivity of the region. Non-standard sensitivities (+-500 and beyond) are shown only when the Input includes them.",
			"series")
		{
		}
	}
}
