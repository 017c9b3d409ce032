/*
 * Checks the Display plugin's live value checkers, its summing label, its tiled layout and its
 * chart-settings types against stored rows and WinForms controls. Each live-data test first
 * rewrites time_series_value for its own data types through SetValues. It then builds a fresh
 * DisplayPluginConfig, adds one DateChecker row that polls a single data type, and adds
 * TimeSpanValueChecker rows that share that DateChecker. Polling is switched on only around an
 * Until wait and switched off in finally. The layout and settings tests need no stored data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.Display;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>
	/// The Display plugin's live-data rules, on values each test inserts into time_series_value.
	/// </summary>
	public class DisplayTests
	{
		/// <summary>
		/// The fixed reference time; values sit at T0 and 30 minutes before it, so the assertions
		/// compare exact times and never depend on the clock.
		/// </summary>
		static readonly DateTime T0 = new DateTime(2024, 3, 1, 12, 0, 0);

		public DisplayTests()
		{
			// xUnit creates a new instance for each test, so data access is initialised before
			// every test, with null form and licence arguments.
			DataAccessInitialisation.Init(null, null);
		}

		/// <summary>Replaces the stored values of dataTypeId with the given (time, value) pairs.</summary>
		static void SetValues(string dataTypeId, params object[] timesAndValues)
		{
			// Deleting first keeps each test independent of rows left by earlier runs; with no
			// pairs after dataTypeId the data type is simply left empty.
			Execute("DELETE FROM time_series_value WHERE DataTypeId = @p0", dataTypeId);
			// timesAndValues alternates time and value, so (T0-30min, 1.5, T0, 2.5) stores two
			// rows.
			InsertValues(dataTypeId, timesAndValues);
		}

		/// <summary>A DateChecker that polls the latest stored time of dataTypeId every second.</summary>
		static DateChecker StoredDateChecker(DisplayPluginConfig config, string dataTypeId)
		{
			DisplayPluginConfig.DateCheckersRow row = config.DateCheckers.NewDateCheckersRow();
			// The id comes from the current row count, so the first date checker in a config is
			// "dc0" and the next is "dc1".
			row.Id = "dc" + config.DateCheckers.Count;
			row.DataTypeId = dataTypeId;
			// A one-second interval keeps the Until waits short once EnableChecking is set.
			row.CheckingIntervalSeconds = 1;
			config.DateCheckers.AddDateCheckersRow(row);
			return new DateChecker(row);
		}

		static TimeSpanValueChecker Checker(DisplayPluginConfig config, string dataTypeId, params DateChecker[] dateCheckers)
		{
			DisplayPluginConfig.TimeSpanValueCheckersRow row = config.TimeSpanValueCheckers.NewTimeSpanValueCheckersRow();
			// The row id reuses the data type id, and each test builds one checker per data type.
			row.Id = dataTypeId;
			row.DataTypeId = dataTypeId;
			config.TimeSpanValueCheckers.AddTimeSpanValueCheckersRow(row);
			// The date checkers are handed in, and the tests wait for this checker's data only
			// after turning their polling on.
			return new TimeSpanValueChecker(row, dateCheckers);
		}

		[Fact]
		public void CheckerGivesTheLatestValueAndTimeOfItsDataTypeAndNaNWithoutData()
		{
			SetValues("DISPLAYTEST.PRICE", T0.AddMinutes(-30), 1.5, T0, 2.5);
			// EMPTY gets no rows at all, so its checker has to report NaN rather than a value.
			SetValues("DISPLAYTEST.EMPTY");
			DisplayPluginConfig config = new DisplayPluginConfig();
			DateChecker dateChecker = StoredDateChecker(config, "DISPLAYTEST.PRICE");
			TimeSpanValueChecker price = Checker(config, "DISPLAYTEST.PRICE", dateChecker);
			TimeSpanValueChecker empty = Checker(config, "DISPLAYTEST.EMPTY", dateChecker);
			int emptyChanges = 0;
			// EMPTY's table never fills, so counting CurrentDataChanged events is the way to see
			// that its checker has polled.
			empty.CurrentDataChanged += (sender, e) => emptyChanges++;

			// Polling runs only for the wait; finally turns it off even when the wait fails, so no
			// timer keeps running into later tests.
			dateChecker.EnableChecking = true;
			try
			{
				// The assertion fails if Until returns false, meaning the condition never held.
				Assert.True(Until(() => price.CurrentDataTable.Rows.Count == 2 && emptyChanges > 0));
			}
			finally
			{
				dateChecker.EnableChecking = false;
			}

			// With no index the newest value is returned (2.5 at T0); index 1 steps back to 1.5,
			// and index 2, past both rows, gives NaN.
			Assert.Equal(2.5, price.getCurrentValue());
			Assert.Equal(T0, price.getCurrentTime(0));
			Assert.Equal(1.5, price.getCurrentValue(1));
			Assert.True(double.IsNaN(price.getCurrentValue(2)));
			Assert.True(double.IsNaN(empty.getCurrentValue()));
		}

		[Fact]
		public void SynchLabelShowsTheSumAtTheLatestSharedTimeWithASubtractedChecker()
		{
			// DEMAND has a later value than GEN; the label must use the time both have.
			SetValues("DISPLAYTEST.DEMAND", T0.AddMinutes(-30), 900.0, T0, 1000.0);
			// GEN's only value is at T0-30min, so the latest time both types share is T0-30min,
			// not DEMAND's T0.
			SetValues("DISPLAYTEST.GEN", T0.AddMinutes(-30), 650.5);
			DisplayPluginConfig config = new DisplayPluginConfig();
			// GEN's checker shares DEMAND's date checker, so one poll refreshes both series.
			DateChecker dateChecker = StoredDateChecker(config, "DISPLAYTEST.DEMAND");
			TimeSpanValueChecker demand = Checker(config, "DISPLAYTEST.DEMAND", dateChecker);
			TimeSpanValueChecker generation = Checker(config, "DISPLAYTEST.GEN", dateChecker);
			DisplayPluginConfig.SynchLabelsRow labelRow = config.SynchLabels.NewSynchLabelsRow();
			labelRow.Id = "net";
			// The expected text below is formatted with the same "0.0" pattern in the current
			// culture, so the decimal separator matches.
			labelRow.Format = "0.0";
			config.SynchLabels.AddSynchLabelsRow(labelRow);

			// The bool array marks subtracted checkers: demand is added and generation subtracted,
			// giving 900.0 - 650.5 = 249.5 at T0-30min; the label gets an empty DateChecker array,
			// so its refresh comes from the shared checker enabled below.
			using (SynchLabel label = new SynchLabel(labelRow, new[] { demand, generation }, new DateChecker[0], new[] { false, true }, null))
			{
				dateChecker.EnableChecking = true;
				try
				{
					Assert.True(Until(() => label.Text == (249.5).ToString("0.0")));
				}
				finally
				{
					dateChecker.EnableChecking = false;
				}
			}
		}

		[Fact]
		public void TiledPanelPlacesItsChildrenInItsGrid()
		{
			DisplayPluginConfig config = new DisplayPluginConfig();
			// The two trailing 2s give a 2 by 2 grid; in a 200 by 100 client area each cell is 100
			// by 50, and the three labels fill the cells in row order.
			using (TiledPanel panel = new TiledPanel(config.TiledPanels.AddTiledPanelsRow("tiles", false, false, 2, 2)))
			{
				panel.ClientSize = new Size(200, 100);
				for (int i = 0; i < 3; i++)
					panel.Controls.Add(new Label());
				// The panel is never shown, so PerformLayout forces the layout before the bounds
				// are read.
				panel.PerformLayout();

				Assert.Equal(new[] { new Rectangle(0, 0, 100, 50), new Rectangle(100, 0, 100, 50), new Rectangle(0, 50, 100, 50) },
					panel.Controls.Cast<Control>().Select(child => child.Bounds));

				// Arranged by itself: 5 children make 3 columns by 2 rows.
				panel.AutoArrange = true;
				panel.Controls.Add(new Label());
				panel.Controls.Add(new Label());
				panel.PerformLayout();
				// Worked case: 200 / 3 truncates to 66 px per column and 100 / 2 gives 50 px per
				// row; the fifth child, index 4, lands in row 1, column 1, at (66, 50).
				Assert.Equal(new Rectangle(66, 50, 66, 50), panel.Controls[4].Bounds);
			}
		}

		[Fact]
		public void ChartSettingsValuesAreEqualAndHashedByWhatTheyHold()
		{
			AxisSettings axis = new AxisSettings(0, 300, ChartAxisMode.Static);
			// The copy has to be equal and hash alike, or the HashSet lookup misses it.
			Assert.True(new HashSet<AxisSettings> { axis }.Contains(axis.DeepCopy()));
			ColourScale scale = new ColourScale("price", "Price", false, 0, 300, 255, "price.png");
			Assert.True(new HashSet<ColourScale> { scale }.Contains(scale.Clone()));

			ChartSettings shown = new ChartSettings(axis, null, new Dictionary<string, bool> { { "high", true } });
			ChartSettings hidden = new ChartSettings(axis, null, new Dictionary<string, bool> { { "high", false } });
			Assert.True(new HashSet<ChartSettings> { shown }.Contains(shown.DeepCopy()));
			// The same axis with a different flag for "high" must compare unequal, so the
			// dictionary contents take part in equality.
			Assert.False(shown.Equals(hidden));
			// A null axis compared with a set one gives false without throwing.
			Assert.False(new ChartSettings(null, null, null).Equals(new ChartSettings(axis, null, null)));
			// Two separate ChartInfo instances with the same ID and DisplayName are equal, so
			// equality is by value.
			Assert.True(new ChartInfo { ID = "c", DisplayName = "C" }.Equals(new ChartInfo { ID = "c", DisplayName = "C" }));
		}

		[Fact]
		public void ChartSettingsEditorSharesGroupsAndKeepsItsTabsInOrder()
		{
			AxisSettings axis = new AxisSettings(0, 300, ChartAxisMode.Automatic);
			Dictionary<ChartInfo, ChartSettings> charts = new Dictionary<ChartInfo, ChartSettings>();
			// Charts whose path starts with "Region" sit under one tree node, and charts with an
			// empty path become top-level nodes; the expected node order follows insertion order.
			charts.Add(new ChartInfo(new List<string> { "Region", "NSW" }, "nsw", "Prices"), new ChartSettings(axis, null, new Dictionary<string, bool>()));
			charts.Add(new ChartInfo(new List<string> { "Region", "VIC" }, "vic", "Prices"), new ChartSettings(axis, null, new Dictionary<string, bool>()));
			charts.Add(new ChartInfo(new List<string> { "Region" }, "all", "All"), new ChartSettings(axis, null, new Dictionary<string, bool>()));
			charts.Add(new ChartInfo(new List<string>(), "noAxis", "No axis"), new ChartSettings(null, null, new Dictionary<string, bool>()));
			// This chart has neither an axis nor a thresholds dictionary, so both settings tabs
			// should be hidden for it.
			charts.Add(new ChartInfo(new List<string>(), "neither", "Neither"), new ChartSettings(null, null, null));

			using (Form form = new Form())
			{
				ChartSettingsEditor editor = new ChartSettingsEditor();
				form.Controls.Add(editor);
				// The editor sits in a shown form, so its tree and tab controls exist as live
				// controls when the mappings are assigned.
				form.Show();
				editor.ChartToChartSettingsMappings = charts;
				// Get reads the editor's control through the named field.
				TreeView tree = Get<TreeView>(editor, "trevCharts");
				Assert.Equal(new[] { "Region", "No axis", "Neither" }, tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
				Assert.Equal(new[] { "NSW", "VIC", "All" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));

				// the price axis tab, then both tabs, are hidden, and both come back in their order
				tree.SelectedNode = tree.Nodes[1];
				tree.SelectedNode = tree.Nodes[2];
				// "All" has both an axis and a thresholds dictionary, so selecting it brings both
				// tabs back; the assertion checks that Price Axis is still first.
				tree.SelectedNode = tree.Nodes[0].Nodes[2];
				Assert.Equal(new[] { "Price Axis", "Displayed Price Thresholds" },
					Get<TabControl>(editor, "tabcChartSettings_ChartOptions").TabPages.Cast<TabPage>().Select(page => page.Text));
			}
		}
	}
}
