/*
 * Checks AppData's reads against rows inserted for two data types that only these tests use. The
 * constructor calls Dispose first, so rows left by an earlier failed run are removed before each
 * test as well as after it.
 */
using System;
using System.Data;
using System.Linq;
using lornelix.Data.DataAccess;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>The program's own data layer (AppData) against MariaDB, on rows of data types only these tests use.</summary>
	public class DataTests : IDisposable
	{
		const string TypeA = "DataTests.TypeA";
		const string TypeB = "DataTests.TypeB";
		/// <summary>
		/// A fixed base time; each test places its values at minute offsets from it.
		/// </summary>
		static readonly DateTime T0 = new DateTime(2024, 3, 5, 10, 0, 0);

		public DataTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			Dispose();
		}

		public void Dispose()
		{
			// Values are deleted before the catalogue rows of their types, and both type ids are
			// bound as parameters.
			Execute("DELETE FROM time_series_value WHERE DataTypeId IN (@p0, @p1); DELETE FROM data_type WHERE DataTypeId IN (@p0, @p1)", TypeA, TypeB);
		}

		[Fact]
		public void ReadTimeSpanValueDataReturnsTheTypesRowsInRangeWithBothEndsIncluded()
		{
			// TypeA gets a value every 30 minutes from T0-30 to T0+90. Reading T0 to T0+60 must
			// return the three values at 0, 30 and 60 (2, 3 and 4), and TypeB's value at T0+30
			// must not appear.
			InsertValues(TypeA, T0.AddMinutes(-30), 1, T0, 2, T0.AddMinutes(30), 3, T0.AddMinutes(60), 4, T0.AddMinutes(90), 5);
			InsertValues(TypeB, T0.AddMinutes(30), 99);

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
			InsertValues(TypeA, T0, 1, T0.AddMinutes(5), 2);
			InsertValues(TypeB, T0.AddMinutes(10), 3);

			DataTable withValues = new DataTable();
			AppData.ReadSingleValueData(TypeA, withValues);
			DataTable withoutValues = new DataTable();
			AppData.ReadSingleValueData("DataTests.NoSuchType", withoutValues);

			Assert.Equal(T0.AddMinutes(5), (DateTime)withValues.Rows[0]["SingleValue"]);
			// For a type without values, either no row or a null SingleValue is accepted.
			Assert.True(withoutValues.Rows.Count == 0 || withoutValues.Rows[0].IsNull("SingleValue"));
		}

		[Fact]
		public void SingleValueFormatComesFromTheCatalogueAndFallsBackForUnknownTypes()
		{
			Execute("INSERT INTO data_type (DataTypeId, SingleValueFormat) VALUES (@p0, 'HH:mm dd-MM')", TypeA);
			// LoadSettings reads the formats from the catalogue, so the row is inserted before it
			// is called.
			AppData.LoadSettings(null, null, new TestLicence());

			Assert.Equal("HH:mm dd-MM", AppData.GetSingleValueDataTypeFormat(TypeA));
			Assert.Equal(AppData.DefaultSingleValueFormat, AppData.GetSingleValueDataTypeFormat("DataTests.NoSuchType"));
			Assert.Equal(AppData.DefaultSingleValueFormat, AppData.GetSingleValueDataTypeFormat(""));
		}
	}
}
