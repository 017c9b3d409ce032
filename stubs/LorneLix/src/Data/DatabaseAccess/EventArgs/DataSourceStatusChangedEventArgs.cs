// Stand-in for the maker's library LorneLix.Data.DatabaseAccess.EventArgs.
namespace LorneLix.Data.DatabaseAccess.EventArgs
{
	public class DataSourceStatusChangedEventArgs : System.EventArgs
	{
	}
}
