namespace lornelix.Plugins.Analysis.EnergyCostTime
{
	/// <summary>
	/// Defines query types for QueryECTStatistic
	/// Class
	/// </summary>
	public enum ECTStatisticType
	{
		/// <summary>
		/// Only total and average are offered for this query.
		/// </summary>
		TOTAL, 
		AVERAGE
	}
}
