using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using lornelix.Data.DataAccess;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Licence;
using MySqlConnector;
using Xunit;

namespace lornelix.Tests
{
	/// <summary>The program's own data layer (AppData) against MariaDB, on rows of data types only these tests use.</summary>
	public class DataTests : IDisposable
	{
		const string TypeA = "DataTests.TypeA";
		const string TypeB = "DataTests.TypeB";
		static readonly DateTime T0 = new DateTime(2024, 3, 5, 10, 0, 0);

		class TestLicence : ILicence
		{
			public string RegisteredTo { get { return "Tests"; } }
			public int LicenceId { get { return 1; } }
			public string LicenceName { get { return "Tests"; } }
			public DateTime ExpiryDate { get { return DateTime.MaxValue; } }
			public string Product { get { return "pelriTro"; } }
			public string ProgramName { get { return "pelriTro"; } }
			public string ProgramVersion { get { return "1.0"; } }
		}

		public DataTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			Execute("DELETE FROM time_series_value WHERE DataTypeId IN (@a, @b); DELETE FROM data_type WHERE DataTypeId IN (@a, @b)");
		}

		public void Dispose()
		{
			Execute("DELETE FROM time_series_value WHERE DataTypeId IN (@a, @b); DELETE FROM data_type WHERE DataTypeId IN (@a, @b)");
		}

		static void Execute(string sql, params object[] values)
		{
			string connectionString = DataAccessManager.DataSources[DataAccessInitialisation.AemoDataSourceId].ActiveDatabaseType.ActiveConnString.Value;
			using (MySqlConnection connection = new MySqlConnection(connectionString))
			using (MySqlCommand command = new MySqlCommand(sql, connection))
			{
				connection.Open();
				command.Parameters.AddWithValue("@a", TypeA);
				command.Parameters.AddWithValue("@b", TypeB);
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				command.ExecuteNonQuery();
			}
		}

		static void InsertValue(string dataType, DateTime x, double y)
		{
			Execute("INSERT INTO time_series_value (DataTypeId, XValue, YValue) VALUES (@p0, @p1, @p2)", dataType, x, y);
		}

		[Fact]
		public void ReadTimeSpanValueDataReturnsTheTypesRowsInRangeWithBothEndsIncluded()
		{
			InsertValue(TypeA, T0.AddMinutes(-30), 1);
			InsertValue(TypeA, T0, 2);
			InsertValue(TypeA, T0.AddMinutes(30), 3);
			InsertValue(TypeA, T0.AddMinutes(60), 4);
			InsertValue(TypeA, T0.AddMinutes(90), 5);
			InsertValue(TypeB, T0.AddMinutes(30), 99);

			DataTable table = new DataTable();
			AppData.ReadTimeSpanValueData(TypeA, table, T0, T0.AddMinutes(60));

			Assert.Equal(typeof(DateTime), table.Columns["XValue"].DataType);
			Assert.Equal(typeof(double), table.Columns["YValue"].DataType);
			var rows = table.Rows.Cast<DataRow>().Select(r => Tuple.Create((DateTime)r["XValue"], (double)r["YValue"])).OrderBy(t => t.Item1).ToList();
			Assert.Equal(new[] { Tuple.Create(T0, 2.0), Tuple.Create(T0.AddMinutes(30), 3.0), Tuple.Create(T0.AddMinutes(60), 4.0) }, rows);
		}

		[Fact]
		public void ReadSingleValueDataGivesTheLatestTimeOfTheTypeAndNullForATypeWithoutValues()
		{
			InsertValue(TypeA, T0, 1);
			InsertValue(TypeA, T0.AddMinutes(5), 2);
			InsertValue(TypeB, T0.AddMinutes(10), 3);

			DataTable withValues = new DataTable();
			AppData.ReadSingleValueData(TypeA, withValues);
			DataTable withoutValues = new DataTable();
			AppData.ReadSingleValueData("DataTests.NoSuchType", withoutValues);

			Assert.Equal(T0.AddMinutes(5), (DateTime)withValues.Rows[0]["SingleValue"]);
			Assert.True(withoutValues.Rows.Count == 0 || withoutValues.Rows[0].IsNull("SingleValue"));
		}

		[Fact]
		public void SingleValueFormatComesFromTheCatalogueAndFallsBackForUnknownTypes()
		{
			Execute("INSERT INTO data_type (DataTypeId, SingleValueFormat) VALUES (@a, 'HH:mm dd-MM')");
			AppData.LoadSettings(null, null, new TestLicence());

			Assert.Equal("HH:mm dd-MM", AppData.GetSingleValueDataTypeFormat(TypeA));
			Assert.Equal(AppData.DefaultSingleValueFormat, AppData.GetSingleValueDataTypeFormat("DataTests.NoSuchType"));
			Assert.Equal(AppData.DefaultSingleValueFormat, AppData.GetSingleValueDataTypeFormat(""));
		}
	}
}
