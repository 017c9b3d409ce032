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

		private static readonly ILogger _logger = Log.ForContext(typeof(DataAccessInitialisation));

		public static void Init(IWin32Window owner, ILicence licence)
		{
			DataAccessManager.AddDataSource(Create(AemoDataSourceId));
			DataAccessManager.AddDataSource(Create(SettingsDataSourceId));

			foreach (string id in new[] { AemoDataSourceId, SettingsDataSourceId })
				_logger.Information("Data source {DataSource}: {Status}", id, DataAccessManager.TestDataSource(id));
		}

		private static DataSource Create(string id)
		{
			ConnectionStringSettings configured = ConfigurationManager.ConnectionStrings[id];
			bool isDefault = configured == null || string.IsNullOrEmpty(configured.ConnectionString);
			return new DataSource(id, isDefault ? DefaultConnectionString : configured.ConnectionString, isDefault);
		}
	}
}
