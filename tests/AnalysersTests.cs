using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.Analysis;
using lornelix.Plugins.Analysis.DataTrends;
using lornelix.Plugins.Analysis.PredispatchVariance;
using lornelix.Plugins.Analysis.PriceDuration;
using LorneLix.Data.DatabaseAccess;
using Steema.TeeChart.Styles;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>
	/// The three shown analysers calculate from values in MariaDB, as the program joins them: the Analysis
	/// plugin behind the licence in a shown form, New Query, New Input, the query text set to the user's
	/// choices, Calculate; the series are read off the analyser's chart. Values are Tasmanian series in 2037,
	/// which no other test uses, and are removed again (with the test's loss factors of THOB1).
	/// </summary>
	public class AnalysersTests : IDisposable
	{
		/// <summary>
		/// Every value the tests insert falls in 2037, the year Clean deletes by, so none of it
		/// outlives a test.
		/// </summary>
		static readonly DateTime May10 = new DateTime(2037, 5, 10), Period = new DateTime(2037, 7, 15, 18, 0, 0);

		readonly Dialogs dialogs = new Dialogs(DialogResult.OK);
		AnalysisPlugin plugin;
		Form host;

		public AnalysersTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			ReadAnalysisMappings();
			// Cleaning before the test too clears rows left by a run that stopped before Dispose.
			Clean();
		}

		public void Dispose()
		{
			dialogs.Dispose();
			if (plugin != null)
				plugin.Dispose();
			if (host != null)
				host.Dispose();
			Clean();
		}

		static void Clean()
		{
			// The loss factors go back to 2036 because the MLF test inserts one effective from 1
			// July 2036.
			Execute("DELETE FROM time_series_value WHERE (DataTypeId LIKE 'TAS1.%' OR DataTypeId = 'TrendingEstimatedTradingPriceRRPTAS1') AND YEAR(XValue) = 2037;"
				+ " DELETE FROM marginal_loss_factor WHERE ConPointId = 'THOB1' AND YEAR(EffectiveFrom) IN (2036, 2037)");
		}

		/// <summary>
		/// Opens the plugin as the host does, makes a New Query and a New Input on the analyser's tab, sets the
		/// query text to the input's choices and presses Calculate. Returns the sheet.
		/// </summary>
		usrc_AnalyserSheet Calculate(string analyserName, AnalysisInput choices)
		{
			plugin = new AnalysisPlugin();
			host = Host(plugin, 1000, 700);
			usrc_AnalyserBase analyser = Analyser(plugin, analyserName);
			// Name dialogs keep their proposed name (OK).
			dialogs.On("frm_NameInput", form => form.AcceptButton.PerformClick());
			// Registered twice: the first answers the New Query name dialog, the second the New
			// Input one.
			dialogs.On("frm_NameInput", form => form.AcceptButton.PerformClick());
			Press(analyser, "tlbrQueryCommands", "tlbbNewQuery");
			usrc_AnalyserSheet sheet = Sheet(analyser);
			Press(sheet, "tlbrInputCommands", "tlbbNewInput");
			// The input form exists only once New Input has made it, so filling it must come after
			// that press.
			Get<Analyser>(sheet, "_aAnalyser").acInputForm.FillInputForm(choices);
			Get<Button>(sheet, "btnCalculate").PerformClick();
			// Lets queued window messages run before the caller reads the chart.
			Application.DoEvents();
			return sheet;
		}

		/// <summary>The series on the sheet's first chart.</summary>
		static List<Series> Drawn(usrc_AnalyserSheet sheet)
		{
			return ((usrc_AnalyserChart)Get<ArrayList>(sheet, "_alCharts")[0]).chtChart.Chart.Series.Cast<Series>().ToList();
		}

		/// <summary>A time series' points, oldest first, as "dd/MM/yyyy HH:mm=value".</summary>
		static string[] Values(Series series)
		{
			// Points are sorted by X so assertions don't depend on the order the series stores
			// them in; X is an OLE Automation date.
			return Enumerable.Range(0, series.XValues.Count).OrderBy(i => series.XValues[i])
				.Select(i => DateTime.FromOADate(series.XValues[i]).ToString("dd/MM/yyyy HH:mm") + "=" + series.YValues[i]).ToArray();
		}

		static void InsertTrendPrices()
		{
			// 888 (23:30 on 9 May) and 999 (00:30 on 12 May) lie outside every range asked for, so
			// they show whether the ends are cut.
			InsertValues("TAS1.30MIN_PRICE", May10.AddMinutes(-30), 888, May10.AddMinutes(30), 10, May10.AddHours(12), 20, May10.AddDays(1), 30,
				May10.AddDays(1).AddMinutes(30), 40, May10.AddDays(1).AddHours(12), 60, May10.AddDays(2).AddMinutes(30), 999);
		}

		[Fact]
		public void TrendsRawDrawsTheStoredPricesOfTheRangeBothEndsIncluded()
		{
			InsertTrendPrices();
			usrc_AnalyserSheet sheet = Calculate("Trends (Market)",
				new DTInput(May10, May10.AddDays(1), "TAS1", DataTrendsType.PRICE, AnalysisPeriodType.RAW, StatisticType.TOTAL));

			Series line = Drawn(sheet).Single();
			Assert.Equal("Input 1 - Query 1 - Trends (Market)", line.Title);
			// 00:00 on 11 May is the end itself and is drawn; 888 half an hour before the start is
			// not.
			Assert.Equal(new[] { "10/05/2037 00:30=10", "10/05/2037 12:00=20", "11/05/2037 00:00=30" }, Values(line));
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void TrendsDailyAverageAveragesEachTradingDayMidnightClosingThePreviousDay()
		{
			InsertTrendPrices();
			usrc_AnalyserSheet sheet = Calculate("Trends (Market)",
				new DTInput(May10, May10.AddDays(2), "TAS1", DataTrendsType.PRICE, AnalysisPeriodType.DAY, StatisticType.AVERAGE));

			// 10/05: (10 + 20 + 30) / 3; 11/05: (40 + 60) / 2. Day buckets are keyed at 00:30.
			Assert.Equal(new[] { "10/05/2037 00:30=20", "11/05/2037 00:30=50" }, Values(Drawn(sheet).Single()));
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void TheChartsTableViewListsTheSeriesValuesAndTheChartViewComesBack()
		{
			InsertTrendPrices();
			usrc_AnalyserSheet sheet = Calculate("Trends (Market)",
				new DTInput(May10, May10.AddDays(2), "TAS1", DataTrendsType.PRICE, AnalysisPeriodType.DAY, StatisticType.AVERAGE));
			usrc_AnalyserChart chart = (usrc_AnalyserChart)Get<ArrayList>(sheet, "_alCharts")[0];

			Press(chart, "chtcommToolbar", "btnTableView");
			Assert.True(Get<Panel>(chart, "pnlTableView").Visible);
			Assert.False(chart.chtChart.Visible);
			DataTable table = (DataTable)Get<DataGrid>(chart, "dgridDataTable").DataSource;
			// The table holds the same two daily averages as the chart, 20 and 50.
			Assert.Equal(new[] { 20d, 50d }, table.Rows.Cast<DataRow>().Select(row => Convert.ToDouble(row["YValue"])));

			Press(chart, "chtcommToolbar", "btnChartView");
			Assert.False(Get<Panel>(chart, "pnlTableView").Visible);
			Assert.True(chart.chtChart.Visible);
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void AnEndDateBeforeTheStartIsSwappedAndTheRangeDrawnAsUsual()
		{
			InsertTrendPrices();
			usrc_AnalyserSheet sheet = Calculate("Trends (Market)",
				new DTInput(May10.AddDays(1), May10, "TAS1", DataTrendsType.PRICE, AnalysisPeriodType.RAW, StatisticType.TOTAL));

			// The stored input has the dates back in order, not as they were typed.
			AnalysisInput saved = sheet.GetInputs().Cast<AnalysisInput>().Single();
			Assert.Equal(May10, saved.StartDate);
			Assert.Equal(May10.AddDays(1), saved.EndDate);
			Assert.Equal(new[] { "10/05/2037 00:30=10", "10/05/2037 12:00=20", "11/05/2037 00:00=30" }, Values(Drawn(sheet).Single()));
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void DurationCountsHoursPerBandOfTheInputsSizeWithTheUpperBoundInTheTopBandAndTheOverflowBars()
		{
			DateTime t = May10.AddDays(30);
			InsertValues("TAS1.30MIN_PRICE", t.AddMinutes(30), -3, t.AddMinutes(60), 5, t.AddMinutes(90), 15, t.AddMinutes(120), 99,
				t.AddMinutes(150), 100, t.AddMinutes(180), 100, t.AddMinutes(210), 120);
			usrc_AnalyserSheet sheet = Calculate("Duration (Market)",
				new PDInput(t, t.AddDays(1), "TAS1", AnalysisDataType.PRICE, 0, 100, 25, 0));

			Bar bar = (Bar)Drawn(sheet).Single();
			// The form is filled from the input, so the bands are the input's 25 wide (not reset to 10).
			// Underflow bar at 0 - 25, four bands from 0 by 25, overflow bar at 100; Y = half hours / 2.
			Assert.Equal(new double[] { -25, 0, 25, 50, 75, 100 }, Enumerable.Range(0, bar.XValues.Count).Select(i => bar.XValues[i]));
			// -3 is under; 5 and 15 fall in 0 - 25; 99 and both 100s in 75 - 100; 120 is over.
			Assert.Equal(new[] { 0.5, 1, 0, 0, 1.5, 0.5 }, Enumerable.Range(0, bar.YValues.Count).Select(i => bar.YValues[i]));
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void DurationWithOpenBoundsSplitsTheRangeIntoTheNumberOfBandsAndCountsEveryValue()
		{
			DateTime t = May10.AddDays(30);
			InsertValues("TAS1.30MIN_PRICE", t.AddMinutes(30), 12.3, t.AddMinutes(60), 20, t.AddMinutes(90), 33.3, t.AddMinutes(120), 45.5,
				t.AddMinutes(150), 51.7, t.AddMinutes(180), 60.1, t.AddMinutes(210), 71.9);
			usrc_AnalyserSheet sheet = Calculate("Duration (Market)",
				new PDInput(t, t.AddDays(1), "TAS1", AnalysisDataType.PRICE, double.NaN, double.NaN, double.NaN, 7));

			// (71.9 - 12.3) / 7 is not exact: the seven bands still end at 71.9, which is in the top band.
			Bar bar = (Bar)Drawn(sheet).Single();
			// Bands about 8.51 wide from 12.3: 12.3 and 20 share the first, 33.3 to 71.9 take one
			// each of the third to seventh, none under or over.
			Assert.Equal(new[] { 0, 1, 0, 0.5, 0.5, 0.5, 0.5, 0.5, 0 }, Enumerable.Range(0, bar.YValues.Count).Select(i => bar.YValues[i]));
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void DurationBandSizeTypedAsZeroIsTakenAsOneSoTheDynamicBandsEnd()
		{
			DateTime t = May10.AddDays(30);
			usrc_AnalyserSheet sheet = Calculate("Duration (Market)",
				new PDInput(t, t.AddDays(1), "TAS1", AnalysisDataType.PRICE, 0, 100, 25, 0));
			AnalyserControl form = Get<Analyser>(sheet, "_aAnalyser").acInputForm;

			// A band size of zero would never step past the upper bound.
			Get<NumericUpDown>(form, "groupNumericUpDown").Text = "0";
			Assert.Equal(1, ((PDInput)form.GetInput()).BandSize);
		}

		[Fact]
		public void DurationWithOpenBoundsCountsTheSameInACultureWithACommaDecimalSeparator()
		{
			DateTime t = May10.AddDays(30);
			InsertValues("TAS1.30MIN_PRICE", t.AddMinutes(30), 12.3, t.AddMinutes(60), 20, t.AddMinutes(90), 71.9);
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// A comma decimal separator shows whether bounds taken from the data survive a round
			// trip through text.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				usrc_AnalyserSheet sheet = Calculate("Duration (Market)",
					new PDInput(t, t.AddDays(1), "TAS1", AnalysisDataType.PRICE, double.NaN, double.NaN, double.NaN, 2));

				// Bounds 12,3 and 71,9 from the data: underflow, two bands, overflow.
				Bar bar = (Bar)Drawn(sheet).Single();
				// Two bands 29.8 wide: 12.3 and 20 in the first, 71.9 in the top one.
				Assert.Equal(new[] { 0, 1, 0.5, 0 }, Enumerable.Range(0, bar.YValues.Count).Select(i => bar.YValues[i]));
				Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
			}
			finally
			{
				// Restored so later tests on this thread keep their culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ConvergenceDrawsTheSpotPriceDefaultCaseTrendingEstimateAndBaseForecastOfTheTradingPeriod()
		{
			// 111 belongs to the trading period before and must not be drawn.
			InsertValues("TAS1.30MIN_PRICE", Period, 300, Period.AddMinutes(-30), 111);
			// The value 1 is half an hour before the input's start and is left out.
			InsertValues("TAS1.30MINPDS38_PRICE", Period.AddDays(-2).AddMinutes(-30), 1, Period.AddHours(-23.5), 250, Period.AddHours(-6), 280);
			// With the input's flag false only case 38 is drawn; this forecast of case 40 is not.
			InsertValues("TAS1.30MINPDS40_PRICE", Period.AddHours(-6), 500);
			InsertValues("TrendingEstimatedTradingPriceRRPTAS1", Period.AddMinutes(-30), 290);
			InsertValues("TAS1.30MINPDV_PRICE", Period.AddHours(-23.5), 240, Period.AddMinutes(-30), 295);
			usrc_AnalyserSheet sheet = Calculate("Predispatch Convergence", new PVInput(Period.AddDays(-2), Period, "TAS1", false));

			List<Series> drawn = Drawn(sheet);
			Assert.Equal(new[] { "Tasmania Spot Price At 18:00 on Wednesday, 15/07/2037",
				"Predispatch sensitivity 38 (TAS +100 MW) for 18:00 on Wednesday, 15/07/2037",
				"Tasmania Trending Estimate Trading Price For 18:00 on Wednesday, 15/07/2037",
				"TAS1Base-" + Period.ToString() }, drawn.Take(4).Select(s => s.Title));
			Assert.Equal(new[] { "15/07/2037 18:00=300" }, Values(drawn[0]));
			Assert.Equal(new[] { "14/07/2037 18:30=250", "15/07/2037 12:00=280" }, Values(drawn[1]));
			Assert.Equal(new[] { "15/07/2037 17:30=290" }, Values(drawn[2]));
			Assert.Equal(new[] { "14/07/2037 18:30=240", "15/07/2037 17:30=295" }, Values(drawn[3]));
			// The fifth series is the pivot point at the trading period, value 0.
			Assert.Equal(new[] { "15/07/2037 18:00=0" }, Values(drawn[4]));
			Assert.Equal(5, drawn.Count);
			Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
		}

		[Fact]
		public void ConvergenceDrawsEverySensitivityCaseOfARegionWithMoreThanEightCases()
		{
			// Six more TAS1 cases in the mappings (9 with 38, 40 and 41), each with one forecast price.
			List<DataRow> added = new List<DataRow>();
			for (int n = 101; n <= 106; n++)
			{
				// Rows go into the shared in-memory mappings, so they must be removed again
				// whatever the test's result.
				added.Add(RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.AddMappingsRow("TAS1", n, false, "Case " + n));
				added.Add(RegionMappingAccess.Data.Mapping.AddMappingRow("TAS1", "30MINPDS" + n + "_PRICE", "TAS1.30MINPDS" + n + "_PRICE"));
			}
			try
			{
				foreach (int n in new[] { 38, 40, 41, 101, 102, 103, 104, 105, 106 })
					InsertValues("TAS1.30MINPDS" + n + "_PRICE", Period.AddHours(-6), n);
				InsertValues("TAS1.30MINPDV_PRICE", Period.AddHours(-6), 240);
				usrc_AnalyserSheet sheet = Calculate("Predispatch Convergence", new PVInput(Period.AddDays(-2), Period, "TAS1", true));

				// Pairs of cases share a shade, 30 lighter each pair; the fifth pair starts again at 140.
				List<Series> cases = Drawn(sheet).Where(s => s.Title.Contains(" for 18:00")).ToList();
				Assert.Equal(new[] { "38", "40", "41", "101", "102", "103", "104", "105", "106" }, cases.Select(s => Values(s).Single().Split('=')[1]));
				Assert.Equal(new[] { 140, 140, 170, 170, 200, 200, 230, 230, 140 }, cases.Select(s => (int)s.Color.G));
				Assert.Empty(dialogs.Messages.Concat(dialogs.Errors));
			}
			finally
			{
				foreach (DataRow row in added)
					row.Table.Rows.Remove(row);
			}
		}

		[Fact]
		public void ConvergenceSeriesOfATradingPeriodWithNoPriceOrForecastYetKeepTheHiddenPivotPointAtZero()
		{
			// Nothing is inserted for this period, so the analyser runs without any price or
			// forecast.
			AnalysisSeriesGroup group = (AnalysisSeriesGroup)new PVAnalyser().Calculate(new PVInput(Period.AddDays(-2), Period, "TAS1", false))[0];

			// The pivot is the group's last series.
			AnalysisSeries pivot = group[group.Count - 1];
			Assert.False(pivot.ShowInLegend);
			Assert.Equal(new[] { "15/07/2037 18:00=0" }, pivot.Data.Rows.Cast<DataRow>().Select(r => ((DateTime)r[0]).ToString("dd/MM/yyyy HH:mm") + "=" + r[1]));
		}

		[Fact]
		public void MlfProceduresScaleTheRegionsSeriesByTheLossFactorInForceWhenTheIntervalStarts()
		{
			DateTime july = new DateTime(2037, 7, 1);
			Execute("INSERT INTO marginal_loss_factor (ConPointId, EffectiveFrom, EffectiveTo, MLF) VALUES ('THOB1', '2036-07-01', '2037-06-30', 0.5), ('THOB1', '2037-07-01', '2038-06-30', 2)");
			InsertValues("TAS1.30MIN_PRICE", july, 100, july.AddMinutes(30), 100, july.AddHours(1), 100);
			// 00:00 takes 0.5 and later times 2: 100 gives 50 or 200, 10 gives 5, 20 gives 40.
			InsertValues("TAS1.30MINPDS38_PRICE", july, 10, july.AddMinutes(30), 20);

			// The interval ending at 00:00 on 1 July starts on 30 June (old factor); newest first.
			Assert.Equal(new[] { "01/07/2037 01:00=200", "01/07/2037 00:30=200", "01/07/2037 00:00=50" }, ReadMlf("TSV_MLFAdjustedPrice", july, july.AddHours(1), null));
			// Sensitivity case n is named by the column 'RRPEEP<n>'; oldest first.
			Assert.Equal(new[] { "01/07/2037 00:00=5", "01/07/2037 00:30=40" }, ReadMlf("TSV_MLFPredispatchPriceSensitivities", july, july.AddHours(1), "RRPEEP38"));
		}

		/// <summary>Reads an MLF procedure for connection point THOB1 (Tasmania) as Analyser.GetMLFData does.</summary>
		static string[] ReadMlf(string command, DateTime start, DateTime end, string column)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object> { { "StartDate", start }, { "EndDate", end }, { "ConPointId", "THOB1" } };
			// Only the sensitivity procedure takes a column; the price procedure is called without
			// one.
			if (column != null)
				parameters.Add("Column", column);
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("XValue", typeof(DateTime));
			data.Columns.Add("YValue", typeof(double));
			data.PrimaryKey = new[] { data.Columns["XValue"] };
			DataAccessManager.ReadData(command, data, parameters);
			return data.Rows.Cast<System.Data.DataRow>().Select(r => ((DateTime)r["XValue"]).ToString("dd/MM/yyyy HH:mm") + "=" + r["YValue"]).ToArray();
		}
	}
}
