// Stand-in for the maker's library LorneLix.Data.DatabaseAccess.EventArgs.
namespace LorneLix.Data.DatabaseAccess.EventArgs
{
	public class DataSourceStatusChangedEventArgs : System.EventArgs
	{
		public DataSourceStatusChangedEventArgs(DataSource dataSource)
		{
			DataSource = dataSource;
			Status = dataSource.Status;
		}

		public DataSource DataSource { get; private set; }

		public DataSourceStatus Status { get; private set; }
	}
}
