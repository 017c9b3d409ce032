// Stand-in for the maker's library LorneLix.Data.DatabaseAccess.EventArgs.
namespace LorneLix.Data.DatabaseAccess.EventArgs
{
	public class ActiveConnectionStringChangedEventArgs : System.EventArgs
	{
		internal ActiveConnectionStringChangedEventArgs(DataSource dataSource)
		{
			DataSource = dataSource;
			ConnectionString = dataSource.ActiveDatabaseType.ActiveConnString;
		}

		public DataSource DataSource { get; private set; }

		public ConnectionString ConnectionString { get; private set; }
	}
}
