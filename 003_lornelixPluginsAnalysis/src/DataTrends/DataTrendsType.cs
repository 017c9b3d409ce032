namespace lornelix.Plugins.Analysis.DataTrends
{
	/// <summary>
	/// Defines the types of data that can be requested.
	/// This enum is used in the QueryGraph object, and nowhere
	/// else
	/// </summary>
	public enum DataTrendsType
	{
		/// <summary>
		/// The _5MIN members mirror the first six as five-minute variants, so the two groups must
		/// stay in the same order.
		/// </summary>
		PRICE,
		DEMAND,
		SUPPLY,
		PD_PRICE,
		PD_DEMAND,
		PD_SUPPLY,
		PRICE_5MIN,
		DEMAND_5MIN,
		SUPPLY_5MIN,
		PD_PRICE_5MIN,
		PD_DEMAND_5MIN,
		PD_SUPPLY_5MIN,
	}
}
