// Stand-in for the maker's library LorneLix.Data.DatabaseAccess (DataSource and its connection string).
namespace LorneLix.Data.DatabaseAccess
{
	/// <summary>A named database connection.</summary>
	public class DataSource
	{
		/// <param name="id">the name the code looks the source up by</param>
		/// <param name="connectionString">MySqlConnector connection string</param>
		/// <param name="defaultConnectionString">true when the string is the built-in default, not a configured one</param>
		public DataSource(string id, string connectionString, bool defaultConnectionString)
		{
			ID = id;
			Status = DataSourceStatus.NotTested;
			ActiveDatabaseType = new DatabaseType(new ConnectionString(connectionString, defaultConnectionString));
		}

		public string ID { get; private set; }

		public DataSourceStatus Status { get; internal set; }

		public DatabaseType ActiveDatabaseType { get; private set; }
	}

	/// <summary>The database a source uses: its active connection string.</summary>
	public class DatabaseType
	{
		internal DatabaseType(ConnectionString activeConnString)
		{
			ActiveConnString = activeConnString;
		}

		public ConnectionString ActiveConnString { get; private set; }
	}

	public class ConnectionString
	{
		internal ConnectionString(string value, bool defaultConnectionString)
		{
			Value = value;
			DefaultConnectionString = defaultConnectionString;
		}

		internal string Value { get; private set; }

		/// <summary>True while the source still uses the built-in default string (the screens stay disabled).</summary>
		public bool DefaultConnectionString { get; private set; }
	}
}
