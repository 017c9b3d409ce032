// Stand-in for the maker's library LorneLix.Data.DatabaseAccess (DataSourceStatus).
namespace LorneLix.Data.DatabaseAccess
{
	/// <summary>
	/// State of a data source after its connection test. The code names the failed state both
	/// Disconnected (Analysis) and NotConnected (myLoads): they are one value, so both checks see it.
	/// </summary>
	public enum DataSourceStatus
	{
		NotTested,
		Connected,
		Disconnected,
		NotConnected = Disconnected,
		NoValidLogin
	}
}
