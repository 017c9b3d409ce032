// Stand-in for the maker's library LorneLix.Data.DatabaseAccess (DataAccessManager): hands every call on
// to MySqlConnector and MariaDB.
//
// Naming rule for commands (stored procedures):
//   ReadData(command, ...)      CALL command(...)      each dictionary entry is the IN parameter of that name
//   UpdateData(table, command)  Added rows:   CALL command(<one parameter per column, named as the column>)
//                               Deleted rows: CALL command_Delete(Original_<column> ... , original values)
//                               (Modified rows are not sent.) All in one transaction, then AcceptChanges.
//   DeleteData(command, p)      CALL command_Delete(...) with the given parameters
// A procedure receives only the parameters it declares; other entries/columns are left out.
// Every command runs on the first data source added.
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using LorneLix.Data.DatabaseAccess.EventArgs;

namespace LorneLix.Data.DatabaseAccess
{
	public static class DataAccessManager
	{
		/// <summary>Suffix of a command set's delete procedure.</summary>
		private const string DeleteSuffix = "_Delete";

		private static readonly Dictionary<string, DataSource> _DataSources = new Dictionary<string, DataSource>();
		private static DataSource _FirstDataSource;

		public static event EventHandler<ActiveConnectionStringChangedEventArgs> ActiveConnectionStringChanged;

		public static event EventHandler<DataSourceStatusChangedEventArgs> DataSourceStatusChanged;

		public static IDictionary<string, DataSource> DataSources
		{
			get { return _DataSources; }
		}

		/// <summary>Registers (or replaces) a data source and raises ActiveConnectionStringChanged.</summary>
		public static void AddDataSource(DataSource dataSource)
		{
			lock (_DataSources)
			{
				if (_FirstDataSource == null || _FirstDataSource.ID == dataSource.ID)
					_FirstDataSource = dataSource;
				_DataSources[dataSource.ID] = dataSource;
			}
			ActiveConnectionStringChanged?.Invoke(null, new ActiveConnectionStringChangedEventArgs(dataSource));
		}

		/// <summary>
		/// Opens a connection of the data source: Connected on success, NoValidLogin when the server
		/// refuses the login, else NotConnected. Raises DataSourceStatusChanged.
		/// </summary>
		public static DataSourceStatus TestDataSource(string id)
		{
			DataSource dataSource = _DataSources[id];
			try
			{
				using (MySqlConnection connection = new MySqlConnection(dataSource.ActiveDatabaseType.ActiveConnString.Value))
					connection.Open();
				dataSource.Status = DataSourceStatus.Connected;
			}
			catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.AccessDenied || ex.ErrorCode == MySqlErrorCode.DatabaseAccessDenied)
			{
				dataSource.Status = DataSourceStatus.NoValidLogin;
			}
			catch (Exception)
			{
				dataSource.Status = DataSourceStatus.NotConnected;
			}
			DataSourceStatusChanged?.Invoke(dataSource, new DataSourceStatusChangedEventArgs());
			return dataSource.Status;
		}

		/// <summary>
		/// Calls stored procedure commandName and fills table. Columns the table lacks are created;
		/// the caller's columns and keys are kept (rows with an existing key are refreshed).
		/// </summary>
		public static void ReadData(string commandName, DataTable table, Dictionary<string, object> parameters = null, bool acceptChanges = true)
		{
			using (MySqlConnection connection = Open(commandName))
			using (MySqlCommand command = CreateCommand(connection, null, commandName, parameters))
			using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
			{
				adapter.AcceptChangesDuringFill = acceptChanges;
				adapter.Fill(table);
			}
		}

		/// <summary>Runs the command set commandName for the table's Added and Deleted rows in one transaction, then accepts the changes.</summary>
		public static void UpdateData(DataTable table, string commandName)
		{
			using (MySqlConnection connection = Open(commandName))
			using (MySqlTransaction transaction = connection.BeginTransaction())
			{
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Added)
						Execute(connection, transaction, commandName, RowValues(row, DataRowVersion.Current, string.Empty));
					else if (row.RowState == DataRowState.Deleted)
						Execute(connection, transaction, commandName + DeleteSuffix, RowValues(row, DataRowVersion.Original, "Original_"));
				}
				transaction.Commit();
			}
			table.AcceptChanges();
		}

		/// <summary>Runs the delete procedure of command set commandName (commandName + "_Delete").</summary>
		public static void DeleteData(string commandName, Dictionary<string, object> parameters)
		{
			using (MySqlConnection connection = Open(commandName))
				Execute(connection, null, commandName + DeleteSuffix, parameters);
		}

		private static Dictionary<string, object> RowValues(DataRow row, DataRowVersion version, string prefix)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (DataColumn column in row.Table.Columns)
			{
				if (string.IsNullOrEmpty(column.Expression))
					values[prefix + column.ColumnName] = row[column, version];
			}
			return values;
		}

		private static void Execute(MySqlConnection connection, MySqlTransaction transaction, string procedure, Dictionary<string, object> parameters)
		{
			using (MySqlCommand command = CreateCommand(connection, transaction, procedure, parameters))
				command.ExecuteNonQuery();
		}

		private static MySqlCommand CreateCommand(MySqlConnection connection, MySqlTransaction transaction, string procedure, Dictionary<string, object> parameters)
		{
			MySqlCommand command = new MySqlCommand(procedure, connection, transaction) { CommandType = CommandType.StoredProcedure };
			if (parameters != null)
			{
				foreach (KeyValuePair<string, object> parameter in parameters)
					command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
			}
			return command;
		}

		private static MySqlConnection Open(string commandName)
		{
			DataSource dataSource;
			lock (_DataSources)
				dataSource = _FirstDataSource;
			if (dataSource == null)
				throw new InvalidOperationException("No data source is registered for command " + commandName);
			MySqlConnection connection = new MySqlConnection(dataSource.ActiveDatabaseType.ActiveConnString.Value);
			connection.Open();
			return connection;
		}
	}
}
