// Stand-in for the maker's library LorneLix.Data.DatabaseAccess (DataSource and its connection string).
using System.Collections.Generic;

namespace LorneLix.Data.DatabaseAccess
{
	/// <summary>A named database connection and the commands (stored procedures) it serves.</summary>
	public class DataSource
	{
		/// <param name="id">the name the code looks the source up by</param>
		/// <param name="connectionString">MySqlConnector connection string</param>
		/// <param name="defaultConnectionString">true when the string is the built-in default, not a configured one</param>
		/// <param name="commands">commands routed to this source; commands no source lists go to the first source added</param>
		public DataSource(string id, string connectionString, bool defaultConnectionString, IEnumerable<string> commands = null)
		{
			ID = id;
			Status = DataSourceStatus.NotTested;
			ActiveDatabaseType = new DatabaseType("MariaDB", new ConnectionString(connectionString, defaultConnectionString));
			Commands = new HashSet<string>(commands ?? new string[0]);
		}

		public string ID { get; private set; }

		public DataSourceStatus Status { get; internal set; }

		public DatabaseType ActiveDatabaseType { get; private set; }

		public ICollection<string> Commands { get; private set; }
	}

	/// <summary>The kind of database a source uses, with its active connection string.</summary>
	public class DatabaseType
	{
		public DatabaseType(string name, ConnectionString activeConnString)
		{
			Name = name;
			ActiveConnString = activeConnString;
		}

		public string Name { get; private set; }

		public ConnectionString ActiveConnString { get; private set; }
	}

	public class ConnectionString
	{
		public ConnectionString(string value, bool defaultConnectionString)
		{
			Value = value;
			DefaultConnectionString = defaultConnectionString;
		}

		public string Value { get; private set; }

		/// <summary>True while the source still uses the built-in default string (the screens stay disabled).</summary>
		public bool DefaultConnectionString { get; private set; }
	}
}
