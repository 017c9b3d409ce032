using System.Configuration;
using System.Windows.Forms;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Licence;
using Serilog;

namespace lornelix.Data.DataAccess
{
	/// <summary>
	/// Registers the program's two data sources with DataAccessManager and tests them. Each source's
	/// connection string is the app.config connection string of the same name; without one the built-in
	/// default is used and marked as default (the screens stay disabled).
	/// </summary>
	public static class DataAccessInitialisation
	{
		public const string AemoDataSourceId = "AEMO Database Connection";
		public const string SettingsDataSourceId = "pelriTro Settings Database Connection";
		public const string DefaultConnectionString = "Server=localhost;Database=pelritro;User ID=pelritro;Password=pelritro";

		/// <summary>Commands served by the settings source (myLoads); every other command goes to the AEMO source.</summary>
		public static readonly string[] SettingsCommands =
		{
			"Connection_Point_Info", "Get_Load_Details", "Get_Specific_Load_Detail", "Get_Simple_Loads",
			"Get_User_Defined_Loads", "Get_Specific_User_Defined_Details", "Get_Specific_CSVImport",
			"Get_CSV_Values", "Get_CSV_ValuesASC", "Get_CSV_Max_Timestamp", "Get_CSV_Min_Timestamp",
			"Insert_Load_Details", "Insert_User_Defined_Details", "Insert_CSV_Data",
		};

		private static readonly ILogger _logger = Log.ForContext(typeof(DataAccessInitialisation));

		public static void Init(IWin32Window owner, ILicence licence)
		{
			DataAccessManager.AddDataSource(Create(AemoDataSourceId, null));
			DataAccessManager.AddDataSource(Create(SettingsDataSourceId, SettingsCommands));

			foreach (string id in new[] { AemoDataSourceId, SettingsDataSourceId })
				_logger.Information("Data source {DataSource}: {Status}", id, DataAccessManager.TestDataSource(id));
		}

		private static DataSource Create(string id, string[] commands)
		{
			ConnectionStringSettings configured = ConfigurationManager.ConnectionStrings[id];
			bool isDefault = configured == null || string.IsNullOrEmpty(configured.ConnectionString);
			return new DataSource(id, isDefault ? DefaultConnectionString : configured.ConnectionString, isDefault, commands);
		}
	}
}
