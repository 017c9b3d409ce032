/*
 * Runs the Display plugin against a served copy of its shipped configuration and against values
 * inserted into the database. The constructor points MapInterconnector's graphics folder beside
 * this assembly, saves and replaces the ConfigurationServiceFolder setting, clears the kept
 * settings files and writes the served configuration. Dispose closes the plugin and restores the
 * saved settings. Tests insert values, call Open, then wait with Until for timed updates to reach
 * labels, chart series and the interconnector arrow. Calling Close and then Open within one test
 * shows what the plugin kept in its settings files.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.Display;
using Steema.TeeChart;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>
	/// The Display plugin's jobs, behind the licence: the plugin is created as the host does and
	/// shows the shipped configuration (Configuration/pelriTroDisplay.xml), served from a test folder with its
	/// data types renamed DISPLAYJOBTEST.&lt;name&gt; and its date checker polling every second, on values each test inserts.
	/// The kept settings files (in the user's app data folder) are deleted before and after each test.
	/// </summary>
	public class DisplayJobTests : IDisposable
	{
		static readonly DateTime T0 = new DateTime(2024, 6, 3, 10, 0, 0);
		/// <summary>
		/// Folder of the test assembly, which holds the Configuration and Graphics folders used
		/// below.
		/// </summary>
		static readonly string TestDirectory = Path.GetDirectoryName(typeof(DisplayJobTests).Assembly.Location);
		/// <summary>
		/// One level above Application.UserAppDataPath, which drops its version folder; the kept
		/// settings files are looked up there.
		/// </summary>
		static readonly string StateDirectory = Directory.GetParent(Application.UserAppDataPath).FullName;
		static readonly string ServedFolder = Path.Combine(Path.GetTempPath(), "pelriTroDisplayJobTests");

		DisplayPlugin _Plugin;
		Form _Form;
		/// <summary>
		/// Values of the changed app settings, taken before the first change so that Dispose can
		/// put them back. A missing setting is stored as null and restored as a key with a null
		/// value.
		/// </summary>
		readonly NameValueCollection _AppSettingsBefore = new NameValueCollection();

		public DisplayJobTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			DisplayPlugin.Licence = () => new TestLicence();
			// Application.StartupPath is the runner's folder; the arrows are copied beside this assembly
			typeof(MapInterconnector).GetField("GraphicsFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(TestDirectory, "Graphics"));
			foreach (string key in new[] { "ConfigurationServiceFolder", "AllowDisplayEdit" })
				_AppSettingsBefore[key] = System.Configuration.ConfigurationManager.AppSettings[key];
			// Runs after the values are saved; otherwise the served folder would be saved as the
			// original value.
			SetAppSetting("ConfigurationServiceFolder", ServedFolder);
			DeleteKeptFiles();
			// Writes the unchanged configuration. Tests that need more either call Serve again or
			// edit the written file before Open.
			Serve(null);
		}

		public void Dispose()
		{
			Close();
			DeleteKeptFiles();
			foreach (string key in _AppSettingsBefore.AllKeys)
				SetAppSetting(key, _AppSettingsBefore[key]);
		}

		/// <summary>Mono re-reads nothing at run time, so the cached appSettings section is changed in place.</summary>
		static void SetAppSetting(string key, string value)
		{
			// Reads ConfigurationManager's private configSystem field, then that object's cfg
			// field, to reach the cached Configuration whose AppSettings are changed.
			object configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			System.Configuration.Configuration configuration = (System.Configuration.Configuration)configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
			configuration.AppSettings.Settings.Remove(key);
			configuration.AppSettings.Settings.Add(key, value);
		}

		static void DeleteKeptFiles()
		{
			// The three files the plugin keeps between runs. File.Delete does nothing for a file
			// that does not exist, so this runs safely both before and after each test.
			foreach (string file in new[] { "DisplayPlugin.config.xml", "DisplayPlugin.xml", "DisplayPlugin.ColourScales.overrides.xml" })
				File.Delete(Path.Combine(StateDirectory, file));
		}

		/// <summary>Serves the shipped configuration on the test data types, with an extra page when secondPage is given.</summary>
		static void Serve(string secondPage)
		{
			// Reads the shipped XML with its schema. Every checker's data type id gets the
			// DISPLAYJOBTEST. prefix, so the plugin reads only rows the tests insert, and date
			// checkers poll every second so that Until sees changes quickly.
			DataSet config = new DataSet();
			config.ReadXml(Path.Combine(TestDirectory, "Configuration", "pelriTroDisplay.xml"), XmlReadMode.ReadSchema);
			foreach (DataRow row in config.Tables["TimeSpanValueCheckers"].Rows)
				row["DataTypeId"] = "DISPLAYJOBTEST." + row["DataTypeId"];
			foreach (DataRow row in config.Tables["DateCheckers"].Rows)
			{
				row["DataTypeId"] = "DISPLAYJOBTEST." + row["DataTypeId"];
				row["CheckingIntervalSeconds"] = 1;
			}
			// The extra page row uses the given text for both of the first two columns of the
			// Pages table.
			if (secondPage != null)
				config.Tables["Pages"].Rows.Add(secondPage, secondPage);
			Directory.CreateDirectory(ServedFolder);
			// The schema is written as well, so the plugin reads the same column types back.
			config.WriteXml(Path.Combine(ServedFolder, "pelriTroDisplay.xml"), XmlWriteMode.WriteSchema);
		}

		/// <summary>Adds (time, value) pairs to DISPLAYJOBTEST.dataTypeId.</summary>
		static void AddValues(string dataTypeId, params object[] timesAndValues)
		{
			InsertValues("DISPLAYJOBTEST." + dataTypeId, timesAndValues);
		}

		/// <summary>Prices at T0 for the three regions and the VIC1-NSW1 interconnector at 200 MW (limits -500 / 800).</summary>
		static void InsertT0Values()
		{
			// Clears every test data type first, so each test starts from exactly these rows.
			Execute("DELETE FROM time_series_value WHERE DataTypeId LIKE 'DISPLAYJOBTEST.%'");
			AddValues("VIC1-NSW1.IMPORTLIMIT", T0, -500.0);
			AddValues("VIC1-NSW1.EXPORTLIMIT", T0, 800.0);
			AddValues("VIC1-NSW1.MWFLOW", T0, 200.0);
			AddValues("QLD1.5MIN_PRICE", T0, 50.0);
			AddValues("VIC1.5MIN_PRICE", T0, 80.0);
			// NSW1 gets two prices, at T0-5 and at T0, so its chart series holds two points and
			// the last one is 100 at T0.
			AddValues("NSW1.5MIN_PRICE", T0.AddMinutes(-5), 90.0, T0, 100.0);
		}

		/// <summary>Creates the plugin and shows its Interface in a tab page, as the host does.</summary>
		DisplayPlugin_Interface Open()
		{
			// The plugin and form are kept in fields, so Close can release them between two Opens
			// in one test and again in Dispose.
			_Plugin = new DisplayPlugin();
			_Form = Host(_Plugin, 1080, 840);
			return (DisplayPlugin_Interface)_Plugin.Interface;
		}

		void Close()
		{
			if (_Form != null)
				_Form.Dispose();
			if (_Plugin != null)
				_Plugin.Dispose();
			_Form = null;
			_Plugin = null;
		}

		static T Find<T>(Control root, string name) where T : Control
		{
			// Searches all descendants and requires exactly one match, so a duplicated or missing
			// control name fails the test.
			return (T)root.Controls.Find(name, true).Single();
		}

		static TChart ChartOf(Control ui)
		{
			// The chart control sits inside the chtPrices panel under the name _TChart.
			return Find<TChart>(Find<Panel>(ui, "chtPrices"), "_TChart");
		}

		static string Price(double value)
		{
			// For example, Price(180) gives $180.00; the group and decimal separators come from
			// the current culture.
			return value.ToString("$#,##0.00", CultureInfo.CurrentCulture);
		}

		static Bitmap Arrow(MapInterconnector interconnector, string name)
		{
			// The arrow images are properties of MapInterconnector read by reflection, so a test
			// can compare the shown image by reference.
			return (Bitmap)typeof(MapInterconnector).GetProperty(name, Any).GetValue(interconnector);
		}

		[Fact]
		public void DisplayTabBuildsTheServedPageAndItsChartShowsItsSeries()
		{
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();

			Assert.Equal("MapLabel", Find<Label>(ui, "lblNSW1Price").GetType().Name);
			Assert.IsType<SynchLabel>(Find<Label>(ui, "slNSWVICSpread"));
			Assert.NotNull(Find<MapInterconnector>(ui, "icVICNSW"));
			TChart chart = ChartOf(ui);
			Assert.Equal(new[] { "NSW1", "VIC1", "QLD1" }, chart.Series.Select(s => s.Title).ToArray());
			Steema.TeeChart.Styles.Series nsw = chart.Series.WithTitle("NSW1");
			// Values arrive on a timer, so the test waits until both NSW1 prices are loaded; the
			// point at T0 is the second one.
			Assert.True(Until(() => nsw.YValues.Count == 2));
			Assert.Equal(100.0, nsw.YValues[1]);
			Assert.Equal(T0, nsw.XValues.AsDateTime(1));
			// the served configuration is kept as the local copy
			Assert.True(File.Exists(Path.Combine(StateDirectory, "DisplayPlugin.config.xml")));
		}

		[Fact]
		public void SynchLabelAddsACheckerWhoseSubtractFlagIsNotGiven()
		{
			// Edits the file written by the constructor's Serve: each synch label checker whose
			// Subtract is false gets a null Subtract instead. The spread must still come out as
			// NSW1 minus VIC1, 100 - 80 = 20.
			DataSet config = new DataSet();
			string served = Path.Combine(ServedFolder, "pelriTroDisplay.xml");
			config.ReadXml(served, XmlReadMode.ReadSchema);
			foreach (DataRow row in config.Tables["SynchLabelsTimeSpanValueCheckers"].Rows)
				if (!(bool)row["Subtract"])
					row["Subtract"] = DBNull.Value;
			config.WriteXml(served, XmlWriteMode.WriteSchema);
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();

			Label spread = Find<Label>(ui, "slNSWVICSpread");
			Assert.True(Until(() => spread.Text == Price(20)));
		}

		[Fact]
		public void LabelsColoursAndInterconnectorArrowShowTheLatestValuesAndFollowNewerOnes()
		{
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();
			Label nsw = Find<Label>(ui, "lblNSW1Price");
			Label date = Find<Label>(ui, "lblDate");
			Label spread = Find<Label>(ui, "slNSWVICSpread");
			MapInterconnector interconnector = Find<MapInterconnector>(ui, "icVICNSW");
			PictureBox arrow = Find<PictureBox>(interconnector, "animation_PictureBox");
			IColourGetter scale = ui.GetColourScale("RegionalPrice");

			// At T0, NSW1 is 100 and VIC1 is 80, so the spread is 20, and a flow of 200 MW within
			// the -500 to 800 limits shows the north arrow.
			Assert.True(Until(() => nsw.Text == Price(100) && spread.Text == Price(20) && arrow.Image == Arrow(interconnector, "NorthBitmap")));
			Assert.Equal(T0.ToString("dd/MM/yyyy HH:mm"), date.Text);
			Assert.Equal(scale.GetColour(100).ToArgb(), nsw.BackColor.ToArgb());

			// newer values: the flow reverses past the import limit; NSW1 last, as its time moves the date
			AddValues("VIC1.5MIN_PRICE", T0.AddMinutes(5), 70.0);
			AddValues("VIC1-NSW1.MWFLOW", T0.AddMinutes(5), -600.0);
			AddValues("NSW1.5MIN_PRICE", T0.AddMinutes(5), 250.0);

			// A flow of -600 is below the import limit of -500, so the constrained south arrow is
			// shown, and the spread becomes 250 - 70 = 180.
			Assert.True(Until(() => nsw.Text == Price(250) && spread.Text == Price(180) && arrow.Image == Arrow(interconnector, "ConstrainedSouthBitmap")));
			Assert.Equal(T0.AddMinutes(5).ToString("dd/MM/yyyy HH:mm"), date.Text);
			Assert.Equal(scale.GetColour(250).ToArgb(), nsw.BackColor.ToArgb());
			Assert.NotEqual(scale.GetColour(100).ToArgb(), nsw.BackColor.ToArgb());
		}

		[Fact]
		public void ChartSwitchesItsPriceAxisBetweenAutomaticAndStatic()
		{
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();
			ComboBox mode = Find<ComboBox>(ui, "cmbPriceAxisMode");
			Axis priceAxis = ChartOf(ui).Axes.Left;
			Assert.Equal("Automatic", mode.SelectedItem);
			Assert.True(priceAxis.Automatic);

			// Static mode fixes the price axis at 0 to 300; switching back restores automatic
			// scaling.
			mode.SelectedItem = "Static";
			Assert.False(priceAxis.Automatic);
			Assert.Equal(0.0, priceAxis.Minimum);
			Assert.Equal(300.0, priceAxis.Maximum);

			mode.SelectedItem = "Automatic";
			Assert.True(priceAxis.Automatic);
		}

		[Fact]
		public void OptionsEditsOfAColourScaleAndAChartApplyAtOnceAndComeBackAtTheNextStart()
		{
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();
			Label nsw = Find<Label>(ui, "lblNSW1Price");
			Assert.True(Until(() => nsw.Text == Price(100)));
			int colourBefore = nsw.BackColor.ToArgb();

			// Display -> Options is modal: the edits are made while it is open
			using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
			{
				dialogs.On("DisplayPluginOptions", options =>
				{
					// The colour scale maximum is set first; the static radio button and the
					// maximum of 500 are set after the Charts tab is opened, and OK applies them
					// all.
					Find<NumericUpDown>(options, "numColourScales_ScaleInfo_Max").Value = 150;
					Find<TabControl>(options, "tabcOptions").SelectedIndex = 1;   // the Charts tab, as a user opens it
					Find<RadioButton>(options, "rbtnStatic").Checked = true;
					Find<NumericUpDown>(options, "numMax").Value = 500;
					Find<Button>(options, "btnOK").PerformClick();
				});
				// The first item of the Display menu opens the options dialog, whose handler above
				// runs while the dialog is modal. No error box may appear.
				MenuItem display = _Plugin.Menu.MenuItems[0];
				Assert.Equal("Display", display.Text);
				display.MenuItems[0].PerformClick();
				Assert.Empty(dialogs.Errors);
			}

			ColourScale scale = (ColourScale)ui.GetColourScale("RegionalPrice");
			Assert.Equal(150, scale.Max);
			// With the maximum changed, the same price of 100 maps to a different colour, and the
			// label shows it without waiting for a new value.
			Assert.Equal(scale.GetColour(100).ToArgb(), nsw.BackColor.ToArgb());
			Assert.NotEqual(colourBefore, nsw.BackColor.ToArgb());
			Axis priceAxis = ChartOf(ui).Axes.Left;
			Assert.False(priceAxis.Automatic);
			Assert.Equal(500.0, priceAxis.Maximum);

			// Reopening reads the kept settings files, so the scale maximum of 150 and the static
			// axis maximum of 500 must come back.
			Close();
			ui = Open();
			Assert.Equal(150, ((ColourScale)ui.GetColourScale("RegionalPrice")).Max);
			priceAxis = ChartOf(ui).Axes.Left;
			Assert.False(priceAxis.Automatic);
			Assert.Equal(500.0, priceAxis.Maximum);
			Assert.Equal("Static", Find<ComboBox>(ui, "cmbPriceAxisMode").SelectedItem);
		}

		[Fact]
		public void SaveConfigKeepsADraggedLabelWhereItWasDropped()
		{
			// Editing must be allowed for the Save Config button to be shown.
			SetAppSetting("AllowDisplayEdit", "true");
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();
			Label vic = Find<Label>(ui, "lblVIC1Price");   // at (100, 210) in the shipped page
			Button saveConfig = Find<Button>(ui, "button_SaveConfig");
			Assert.True(saveConfig.Visible);

			// drag it by (30, 50) through the label's own mouse handlers
			typeof(Control).GetMethod("OnMouseDown", Any).Invoke(vic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
			typeof(Control).GetMethod("OnMouseMove", Any).Invoke(vic, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 40, 60, 0) });
			typeof(Control).GetMethod("OnMouseUp", Any).Invoke(vic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 40, 60, 0) });
			ui.PerformLayout();
			Assert.Equal(new Point(130, 260), vic.Location);

			saveConfig.PerformClick();
			// The saved file is read without its schema into a DisplayPluginConfig, and the
			// label's row must hold the position where it was dropped.
			DisplayPluginConfig saved = new DisplayPluginConfig();
			saved.ReadXml(Path.Combine(StateDirectory, "DisplayPlugin.config.xml"), XmlReadMode.IgnoreSchema);
			DisplayPluginConfig.ControlsRow row = saved.Controls.Cast<DisplayPluginConfig.ControlsRow>().Single(r => r.Id == "lblVIC1Price");
			Assert.Equal(130.0, row.Left);
			Assert.Equal(260.0, row.Top);
		}

		[Fact]
		public void LockDisablesTheChartsAndTabSwitching()
		{
			Serve("Second page");
			InsertT0Values();
			DisplayPlugin_Interface ui = Open();
			// Serve added a second page, so the tab control has two pages to switch between.
			TabControl pages = ui.Controls.OfType<TabControl>().Single();
			TChart chart = ChartOf(ui);

			// While locked, the chart is disabled, and selecting the second page leaves the first
			// one selected; after Unlock, both work again.
			_Plugin.Lock();
			Assert.False(chart.Enabled);
			pages.SelectedIndex = 1;
			Assert.Equal(0, pages.SelectedIndex);

			_Plugin.Unlock();
			Assert.True(chart.Enabled);
			pages.SelectedIndex = 1;
			Assert.Equal(1, pages.SelectedIndex);
		}
	}
}
