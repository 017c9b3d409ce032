/*
 * Drives the load-profiles plugin's interface in a shown host form and checks what its save, edit,
 * import, view and delete buttons write to Load_Details, User_Defined_Loads and
 * CSV_Imported_Data_Loads. Every load a test creates has a name starting with "LPTest ", and both
 * the constructor and Dispose delete those rows. Before a click that opens wizards, a test
 * registers handlers on the shared Dialogs: a chooser handler picks the generic CSV or the NEM12
 * path, a wizard handler sets the columns and saves, and a SeriesSelector handler settles
 * overlaps. The tests write temporary CSV files, note them in files and delete them in Dispose.
 * Readings and Series turn stored and expected half-hour data into lists that compare directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.LoadProfiles;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>
	/// The myLoads tab (005) as the host joins it: the plugin is created behind the licence, its Interface
	/// sits in a tab page of a shown form, and the tests drive the controls its buttons use. Modal dialogs
	/// (wizards, message boxes) are answered by <see cref="Dialogs"/> as a user would (unnamed message boxes No).
	/// </summary>
	public class LoadProfilesTests : IDisposable
	{
		/// <summary>
		/// The trailing space keeps every name inside the LIKE 'LPTest %' pattern used for
		/// clean-up.
		/// </summary>
		const string Prefix = "LPTest ";
		/// <summary>
		/// Midnight on the reading date; expected series are built in 30-minute steps from it.
		/// </summary>
		static readonly DateTime Day = new DateTime(2024, 1, 1);

		/// <summary>
		/// One Dialogs per test instance records the messages and errors that the assertions read.
		/// </summary>
		readonly Dialogs dialogs = new Dialogs(DialogResult.No);
		LoadProfilesPlugin plugin;
		Control ui;
		Form host;
		readonly List<string> files = new List<string>();

		public LoadProfilesTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			// Clean-up also runs before each test, so rows left by a run that stopped early do not
			// affect the next one.
			Execute("DELETE FROM Load_Details WHERE Load_Name LIKE 'LPTest %'");
		}

		public void Dispose()
		{
			// host and plugin stay null when a test never calls Open, as the direct-save test
			// does.
			if (host != null)
				host.Dispose();
			if (plugin != null)
				plugin.Dispose();
			dialogs.Dispose();
			foreach (string file in files)
				File.Delete(file);
			Execute("DELETE FROM Load_Details WHERE Load_Name LIKE 'LPTest %'");
		}

		/// <summary>Creates the plugin and shows its Interface in a tab page, as the host does.</summary>
		void Open()
		{
			plugin = new LoadProfilesPlugin();
			ui = plugin.Interface;
			host = Host(plugin, 1000, 560);
		}

		T Ui<T>(string field)
		{
			return Get<T>(ui, field);
		}

		void Click(string button)
		{
			// PerformClick runs the handler at once; DoEvents then processes any messages the
			// handler queued.
			Ui<Button>(button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Selects a stored load on the edit tab.</summary>
		void Select(string load)
		{
			// Index 1 is the edit tab, where cmbLoadSelect is read.
			Ui<TabControl>("tabControl1").SelectedIndex = 1;
			ComboBox loads = Ui<ComboBox>("cmbLoadSelect");
			// Single fails the test if the name is missing or listed twice.
			loads.SelectedItem = loads.Items.Cast<object>().Single(item => item.ToString() == load);
			Application.DoEvents();
		}

		string TempFile(string content)
		{
			// The GUID's "N" format is 32 hex digits with no dashes, so file names never clash.
			string file = Path.Combine(Path.GetTempPath(), "lptest-" + Guid.NewGuid().ToString("N") + ".csv");
			File.WriteAllText(file, content);
			files.Add(file);
			return file;
		}

		/// <summary>A generic CSV: header row, then "yyyy-MM-dd HH:mm,value" per half hour.</summary>
		string Csv(DateTime first, params double[] values)
		{
			StringBuilder text = new StringBuilder("Timestamp,Load\n");
			for (int i = 0; i < values.Length; i++)
				text.AppendFormat("{0:yyyy-MM-dd HH:mm},{1}\n", first.AddMinutes(30 * i), values[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
			return TempFile(text.ToString());
		}

		/// <summary>Steps of the generic CSV wizard: Date = Time = Field 0, Load = Field 1.</summary>
		void NormalWizard(int unitIndex)
		{
			dialogs.On("WizardChooser", chooser => Get<Button>(chooser, "btnStartNormal").PerformClick());
			dialogs.On("CSVImportWizard", wizard =>
			{
				// Field 0 holds the whole timestamp, so it serves as both the date column and the
				// time column.
				Get<ComboBox>(wizard, "cmbDate").SelectedIndex = 0;
				Get<ComboBox>(wizard, "cmbTime").SelectedIndex = 0;
				Get<ComboBox>(wizard, "cmbSeries").SelectedIndex = 1;
				// When the units box is disabled its selection is left as it is.
				if (Get<ComboBox>(wizard, "cmbLoadUnits").Enabled)
					Get<ComboBox>(wizard, "cmbLoadUnits").SelectedIndex = unitIndex;
				Get<Button>(wizard, "btnSaveProfile").PerformClick();
			});
		}

		/// <summary>A NEM12 file with one 30-minute KWH series: 48 readings a day from the given day on.</summary>
		string Nem12(DateTime day, params double[][] days)
		{
			// Follows the NEM12 record layout: a 100 header, a 200 details record for a 30-minute
			// KWH channel, one 300 interval record per array dated day plus its index, and a 900
			// end record.
			return TempFile("100,NEM12,202401020000,MDPA,RETAILER\n" +
				"200,6001234567,E1Q1,1,E1,N1,MTR001,KWH,30,20240301\n" +
				string.Concat(days.Select((values, i) => "300," + day.AddDays(i).ToString("yyyyMMdd") + "," +
					string.Join(",", values.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture))) + ",A,,,20240102120000,20240102120000\n")) +
				"900\n");
		}

		void Nem12Wizard()
		{
			dialogs.On("WizardChooser", chooser => Get<Button>(chooser, "btnStartNEM").PerformClick());
			dialogs.On("NEMStandardCSV", wizard =>
			{
				// The file has a single series, at index 0.
				Get<ComboBox>(wizard, "cmbSeries").SelectedIndex = 0;
				Get<Button>(wizard, "btnSave").PerformClick();
			});
		}

		static void InsertLoad(string name, int type, int units)
		{
			// Type 1 is used for base-and-peak loads and type 2 for loads with readings, matching
			// what the saves below store.
			Execute("INSERT INTO Load_Details (Load_Name, Load_Region, Load_Substation, Load_Type, Units_Used, Load_NMI) VALUES (@p0, 'VIC1', 'VMEL1', @p1, @p2, 'NMI1')", name, type, units);
		}

		static void InsertReadings(string name, DateTime first, params double[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				DateTime time = first.AddMinutes(30 * i);
				// HH is the half-hour slot of the day: 00:30 gives 1, 10:00 gives 2*10 + 0 = 20,
				// 23:30 gives 47.
				Execute("INSERT INTO CSV_Imported_Data_Loads (Load_Name, `Timestamp`, Load_Value, HH) VALUES (@p0, @p1, @p2, @p3)", name, time, values[i], 2 * time.Hour + time.Minute / 30);
			}
		}

		static List<Tuple<DateTime, double>> Readings(string name)
		{
			// Sorting by Timestamp lets the list compare with Series in whatever order the rows
			// were inserted.
			return Query("SELECT `Timestamp`, Load_Value FROM CSV_Imported_Data_Loads WHERE Load_Name = @p0 ORDER BY `Timestamp`", name)
				.Select(r => Tuple.Create((DateTime)r[0], (double)r[1])).ToList();
		}

		static List<Tuple<DateTime, double>> Series(DateTime first, params double[] values)
		{
			// Series(Day.AddMinutes(30), 10, 11) gives (00:30, 10) and (01:00, 11).
			return values.Select((v, i) => Tuple.Create(first.AddMinutes(30 * i), v)).ToList();
		}

		[Fact]
		public void TheScreenListsTheStoredLoadsAndARegionListsItsSubstations()
		{
			InsertLoad(Prefix + "Listed", 1, 3);
			Execute("INSERT INTO User_Defined_Loads (Load_Name, Load_Base, Load_Peak) VALUES (@p0, 1.4, 2.5)", Prefix + "Listed");

			Open();

			Assert.True(ui.Enabled);
			Assert.Contains(Prefix + "Listed", Ui<ComboBox>("cmbLoadSelect").Items.Cast<object>().Select(item => item.ToString()));
			// These are the default region's substations before any region is picked; choosing
			// "South Australia" below refreshes the list.
			Assert.Equal(new object[] { "NNEW1", "NREF1", "NSYD1" }, Ui<ComboBox>("cmbAvailableSubstations").Items.Cast<object>());
			Ui<ComboBox>("cmbRegion").SelectedItem = "South Australia";
			Assert.Equal(new object[] { "SADL1", "SAREF1", "SPTA1" }, Ui<ComboBox>("cmbAvailableSubstations").Items.Cast<object>());

			Select(Prefix + "Listed");
			// The stored region code VIC1 is shown by its name.
			Assert.Equal("Victoria", Ui<ComboBox>("cmbEditRegion").SelectedItem);
			// The expected text uses the current culture, as the text box does.
			Assert.Equal(1.4.ToString(), Ui<TextBox>("txtEditBaseUsage").Text);
			Assert.Equal(2.5.ToString(), Ui<TextBox>("txtEditPeakUsage").Text);
			Assert.Empty(dialogs.Messages);
		}

		[Fact]
		public void ASimpleLoadIsSavedAndItsBaseAndPeakEdited()
		{
			string name = Prefix + "Simple";
			Open();
			Ui<TextBox>("txtLoadName").Text = name;
			Ui<TextBox>("txtLoadNMI").Text = "4001234567";
			Ui<TextBox>("txtBaseUsage").Text = 2.5.ToString();
			Ui<TextBox>("txtPeakUsage").Text = "4";

			Click("btnSave");

			// With only name, NMI, base and peak entered, the stored defaults are region NSW1,
			// substation NREF1, type 1 and units 3; a successful save clears the name box.
			Assert.Equal("NSW1|NREF1|1|3|4001234567", string.Join("|", Query("SELECT Load_Region, Load_Substation, Load_Type, Units_Used, Load_NMI FROM Load_Details WHERE Load_Name = @p0", name).Single()));
			Assert.Equal(new object[] { 2.5, 4.0 }, Query("SELECT Load_Base, Load_Peak FROM User_Defined_Loads WHERE Load_Name = @p0", name).Single());
			Assert.Equal("", Ui<TextBox>("txtLoadName").Text);

			Select(name);
			Ui<TextBox>("txtEditBaseUsage").Text = 3.25.ToString();
			Ui<TextBox>("txtEditPeakUsage").Text = "5";
			Click("btnSaveChanges");

			Assert.Equal(new object[] { 3.25, 5.0 }, Query("SELECT Load_Base, Load_Peak FROM User_Defined_Loads WHERE Load_Name = @p0", name).Single());
			// Saving changes updates in place, leaving exactly one Load_Details row.
			Assert.Single(Query("SELECT 1 FROM Load_Details WHERE Load_Name = @p0", name));
			Assert.Empty(dialogs.Messages);
		}

		[Fact]
		public void EditingWithAValueThatIsNotANumberKeepsTheStoredLoad()
		{
			string name = Prefix + "Kept";
			InsertLoad(name, 1, 3);
			Execute("INSERT INTO User_Defined_Loads (Load_Name, Load_Base, Load_Peak) VALUES (@p0, 1, 2)", name);
			Open();
			Select(name);
			Ui<TextBox>("txtEditBaseUsage").Text = "lots";

			// The FormatException escapes PerformClick, and the stored base and peak stay at 1 and
			// 2.
			Assert.Throws<FormatException>(() => Ui<Button>("btnSaveChanges").PerformClick());

			Assert.Equal(new object[] { 1.0, 2.0 }, Query("SELECT Load_Base, Load_Peak FROM User_Defined_Loads WHERE Load_Name = @p0", name).Single());
		}

		[Fact]
		public void SavingWithoutANameAsksForOneAndSavesNothing()
		{
			Open();
			Ui<TextBox>("txtBaseUsage").Text = "1";
			Ui<TextBox>("txtPeakUsage").Text = "1";

			Click("btnSave");

			// Exactly one message is shown and no LPTest row is written.
			Assert.Equal(new[] { "Please enter a name for the load." }, dialogs.Messages);
			Assert.Empty(Query("SELECT 1 FROM Load_Details WHERE Load_Name LIKE 'LPTest %'"));
		}

		[Fact]
		public void TheCsvWizardCreatesALoadAndALaterCsvIsAddedToIt()
		{
			string name = Prefix + "Csv";
			Open();
			Ui<TextBox>("txtLoadName").Text = name;
			// A time off the half hour: the wizard says so and stores no load, so the name stays free.
			Ui<TextBox>("txtImportFilePath").Text = Csv(Day.AddMinutes(45), 10, 11);
			// Unit index 2 stores Units_Used 3, as the later assertion shows.
			NormalWizard(2);
			Click("btnImportCSV");
			Assert.Equal(new[] { "The Wizard has detected your data is not on half hour alotments. Please make sure your load has timestamps which are a mix of on the half hour (x:30) or on the hour (x:00)." }, dialogs.Messages);
			Assert.Empty(Query("SELECT 1 FROM Load_Details WHERE Load_Name = @p0", name));
			// Cleared so the next assertions see only the second import's messages.
			dialogs.Messages.Clear();

			Ui<TextBox>("txtImportFilePath").Text = Csv(Day.AddMinutes(30), 10, 11, 12, 13);
			NormalWizard(2);

			Click("btnImportCSV");

			Assert.Empty(dialogs.Errors);
			Assert.Equal("2|3", string.Join("|", Query("SELECT Load_Type, Units_Used FROM Load_Details WHERE Load_Name = @p0", name).Single()));
			Assert.Equal(Series(Day.AddMinutes(30), 10, 11, 12, 13), Readings(name));

			Select(name);
			// 150 minutes is 02:30, right after the last stored reading at 02:00, so nothing
			// overlaps and no SeriesSelector opens; OK answers the completion message.
			Ui<TextBox>("txtAddCSVBrowse").Text = Csv(Day.AddMinutes(150), 14, 15);
			NormalWizard(2);
			dialogs.Answer(DialogResult.OK);
			Click("btnAddCSV");

			Assert.Empty(dialogs.Errors);
			Assert.Equal(new[] { "Saving Load Profile is Complete. The Wizard will now close." }, dialogs.Messages);
			Assert.Equal(Series(Day.AddMinutes(30), 10, 11, 12, 13, 14, 15), Readings(name));
		}

		[Fact]
		public void AddingAnOverlappingCsvAsksWhichSeriesToKeep()
		{
			string name = Prefix + "Overlap";
			InsertLoad(name, 2, 3);
			// Stored readings run 00:30 to 02:00 (10 to 13), and the file runs 01:30 to 03:00 (22
			// to 25), so they overlap at 01:30 and 02:00.
			InsertReadings(name, Day.AddMinutes(30), 10, 11, 12, 13);
			string later = Csv(Day.AddMinutes(90), 22, 23, 24, 25);
			Open();
			Select(name);
			Ui<TextBox>("txtAddCSVBrowse").Text = later;

			NormalWizard(2);
			// Pressing button2 leaves the stored series unchanged, as the next assertion shows.
			dialogs.On("SeriesSelector", selector => Get<Button>(selector, "button2").PerformClick());
			Click("btnAddCSV");

			Assert.Equal(Series(Day.AddMinutes(30), 10, 11, 12, 13), Readings(name));

			NormalWizard(2);
			dialogs.On("SeriesSelector", selector => Get<Button>(selector, "btnNewSeries").PerformClick());
			dialogs.Answer(DialogResult.OK);
			Click("btnAddCSV");

			// The new series' values take the conflicting timestamps; its later readings are added.
			Assert.Equal(Series(Day.AddMinutes(30), 10, 11, 22, 23, 24, 25), Readings(name));

			// The file runs 23:30 the day before through 01:00, so it overlaps the stored 00:30
			// and 01:00; 8 and 9 fall before any stored reading.
			Ui<TextBox>("txtAddCSVBrowse").Text = Csv(Day.AddMinutes(-30), 8, 9, 30, 31);
			NormalWizard(2);
			dialogs.On("SeriesSelector", selector => Get<Button>(selector, "btnOldSeries").PerformClick());
			dialogs.Answer(DialogResult.OK);
			Click("btnAddCSV");

			// The old series keeps the conflicting timestamps; the new file's earlier readings are added.
			Assert.Empty(dialogs.Errors);
			Assert.Equal(Series(Day.AddMinutes(-30), 8, 9, 10, 11, 22, 23, 24, 25), Readings(name));

			// A file that starts before and ends after every stored reading also asks; the new series replaces them all.
			Ui<TextBox>("txtAddCSVBrowse").Text = Csv(Day.AddMinutes(-60), 1, 2, 3, 4, 5, 6, 7, 8, 9, 10);
			NormalWizard(2);
			dialogs.On("SeriesSelector", selector => Get<Button>(selector, "btnNewSeries").PerformClick());
			dialogs.Answer(DialogResult.OK);
			Click("btnAddCSV");

			Assert.Empty(dialogs.Errors);
			Assert.Equal(Series(Day.AddMinutes(-60), 1, 2, 3, 4, 5, 6, 7, 8, 9, 10), Readings(name));

			// A file that falls in a gap between stored readings conflicts with none and fills the gap.
			Execute("DELETE FROM CSV_Imported_Data_Loads WHERE Load_Name = @p0 AND `Timestamp` IN (@p1, @p2)", name, Day.AddMinutes(30), Day.AddMinutes(60));
			Ui<TextBox>("txtAddCSVBrowse").Text = Csv(Day.AddMinutes(30), 40, 41);
			NormalWizard(2);
			dialogs.Answer(DialogResult.OK);
			Click("btnAddCSV");

			Assert.Empty(dialogs.Errors);
			// The stored values 4 and 5 at 00:30 and 01:00 were deleted, and the file's 40 and 41
			// take those slots.
			Assert.Equal(Series(Day.AddMinutes(-60), 1, 2, 3, 40, 41, 6, 7, 8, 9, 10), Readings(name));
		}

		[Fact]
		public void TheCsvWizardNeedsALoadColumnAndReadsSeparateDateAndTimeColumns()
		{
			string name = Prefix + "Columns";
			// Month-first dates; the file's later line has one field more than the first.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// The thread culture is swapped here and restored in finally, so later tests keep the
			// original.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			try
			{
				Open();
				Ui<TextBox>("txtLoadName").Text = name;
				Ui<TextBox>("txtImportFilePath").Text = TempFile("Date,Time,Load\n2024-01-13,10:30,5\n2024-01-13,11:00,6,checked\n");
				// The first pass gives no load column (-1); the second picks column 2, "Load",
				// with Date at 0 and Time at 1.
				foreach (int load in new[] { -1, 2 })
				{
					dialogs.On("WizardChooser", chooser =>
					{
						Get<Button>(chooser, "btnStartNormal").PerformClick();
						// If the start button leaves the chooser open, Cancel closes the modal
						// chooser so the click returns.
						if (chooser.DialogResult == DialogResult.None)
							chooser.DialogResult = DialogResult.Cancel;
					});
					dialogs.On("CSVImportWizard", wizard =>
					{
						Get<ComboBox>(wizard, "cmbDate").SelectedIndex = 0;
						Get<ComboBox>(wizard, "cmbTime").SelectedIndex = 1;
						Get<ComboBox>(wizard, "cmbSeries").SelectedIndex = load;
						Get<Button>(wizard, "btnSaveProfile").PerformClick();
						// When saving does not close the wizard, as in the -1 pass, Cancel closes
						// it.
						if (!wizard.IsDisposed)
							Get<Button>(wizard, "btnCancel").PerformClick();
					});
					Click("btnImportCSV");
					// Without a load column the wizard imports nothing.
					if (load == -1)
						Assert.Empty(Query("SELECT 1 FROM Load_Details WHERE Load_Name = @p0", name));
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}

			Assert.Empty(dialogs.Errors);
			Assert.Empty(dialogs.Messages);
			// The second line's extra "checked" field is ignored, leaving readings at 10:30 and
			// 11:00 on 13 January.
			Assert.Equal(Series(new DateTime(2024, 1, 13, 10, 30, 0), 5, 6), Readings(name));
		}

		[Fact]
		public void Nem12SeriesAddedToALoadKeepTheirReadingsOutsideTheStoredOnes()
		{
			string name = Prefix + "Nem12Add";
			// Each day holds 48 values counted up from start / 10: days[0] is 0.1 to 4.8, days[1]
			// 5.1 to 9.8, days[2] 10.1 to 14.8, days[3] 15.1 to 19.8.
			double[][] days = new[] { 1, 51, 101, 151 }.Select(start => Enumerable.Range(start, 48).Select(i => i / 10.0).ToArray()).ToArray();
			InsertLoad(name, 2, 1);
			// The stored readings sit at 10:00, 10:30 and 11:00 on the first day.
			InsertReadings(name, Day.AddHours(10), 100, 101, 102);
			Open();
			Select(name);

			// Day 1 spans the stored readings; then days 1-2 overlap and run past them (the old series keeps the
			// overlap each time); then day 4 lies wholly after them, and day 3 in the gap before it.
			string[] files = { Nem12(Day, days[0]), Nem12(Day, days[0], days[1]), Nem12(Day.AddDays(3), days[2]), Nem12(Day.AddDays(2), days[3]) };
			for (int i = 0; i < files.Length; i++)
			{
				Ui<TextBox>("txtAddCSVBrowse").Text = files[i];
				Nem12Wizard();
				// Only the first two files overlap stored readings, so only they need a
				// SeriesSelector answer.
				if (i < 2)
					dialogs.On("SeriesSelector", selector => Get<Button>(selector, "btnOldSeries").PerformClick());
				dialogs.Answer(DialogResult.OK);
				Click("btnAddCSV");
			}

			Assert.Empty(dialogs.Errors);
			Assert.Equal(Enumerable.Repeat("Saving Load Profile is Complete. The Wizard will now close.", 4), dialogs.Messages);
			// Day 1 starts at 00:30, so index 19 is 10:00: the stored 100, 101, 102 replace
			// indices 19 to 21, and then days[1], days[3] (dated Day+2) and days[2] (dated Day+3)
			// follow in time order.
			Assert.Equal(Series(Day.AddMinutes(30), days[0].Take(19).Concat(new double[] { 100, 101, 102 }).Concat(days[0].Skip(22)).Concat(days[1]).Concat(days[3]).Concat(days[2]).ToArray()), Readings(name));
		}

		[Fact]
		public void AFailedSaveIsReportedAndALaterSaveStillStores()
		{
			InsertLoad(Prefix + "Taken", 2, 3);
			// The two inputs get identical settings apart from their names.
			LoadProfileInput taken = new LoadProfileInput(), next = new LoadProfileInput();
			taken.LoadDetails.LoadId = Prefix + "Taken";
			next.LoadDetails.LoadId = Prefix + "Next";
			foreach (LoadProfileInput load in new[] { taken, next })
			{
				load.LoadDetails.RegionId = "VIC1";
				load.LoadDetails.ConnectionPointId = "VREF1";
				load.LoadDetails.loadType = LoadDetailsInput.TypeOfLoads.Simple;
				load.LoadDetails.UnitsUsed = 3;
				load.SimpleBaseComponent = 1.5;
				load.SimplePeakComponent = 2;
			}

			// The name is taken; then the details are stored but a base that is not a number is not.
			Assert.Equal(1, pelriTroDataAccess.writeLoadProfile(taken));
			taken.LoadDetails.LoadId = Prefix + "NoBase";
			taken.SimpleBaseComponent = double.NaN;
			Assert.Equal(1, pelriTroDataAccess.writeLoadProfile(taken));
			// A clean save after two failures still returns 0 and stores its base and peak.
			Assert.Equal(0, pelriTroDataAccess.writeLoadProfile(next));

			Assert.Equal(new object[] { 1.5, 2.0 }, Query("SELECT Load_Base, Load_Peak FROM User_Defined_Loads WHERE Load_Name = @p0", Prefix + "Next").Single());
		}

		[Fact]
		public void TheNem12WizardCreatesALoadFromTheChosenSeries()
		{
			string name = Prefix + "Nem12";
			// One day of 48 readings from 0.1 to 4.8.
			double[] values = Enumerable.Range(1, 48).Select(i => i / 10.0).ToArray();
			Open();
			Ui<TextBox>("txtLoadName").Text = name;
			Ui<TextBox>("txtImportFilePath").Text = Nem12(Day, values);
			Nem12Wizard();
			dialogs.Answer(DialogResult.OK);

			Click("btnImportCSV");

			Assert.Empty(dialogs.Errors);
			Assert.Equal(new[] { "Saving Load Profile is Complete. The Wizard will now close." }, dialogs.Messages);
			Assert.Equal("2|1", string.Join("|", Query("SELECT Load_Type, Units_Used FROM Load_Details WHERE Load_Name = @p0", name).Single()));
			// The day's first reading is stored at 00:30.
			Assert.Equal(Series(Day.AddMinutes(30), values), Readings(name));
		}

		[Fact]
		public void ViewCurrentDataShowsTheStoredReadings()
		{
			string name = Prefix + "Viewed";
			InsertLoad(name, 2, 3);
			InsertReadings(name, Day.AddMinutes(30), 7, 8, 9);
			Open();
			Select(name);

			Click("btnCSVView");

			// The viewer is not answered through Dialogs, so it is looked up among the open forms
			// and disposed at the end.
			Form viewer = Application.OpenForms.Cast<Form>().Single(form => form is CSVFormViewer);
			DataTable shown = (DataTable)Get<DataGrid>(viewer, "dgLoadData").DataSource;
			// Each row is flattened into its timestamp and value.
			Assert.Equal(new object[] { Day.AddMinutes(30), 7.0, Day.AddMinutes(60), 8.0, Day.AddMinutes(90), 9.0 },
				shown.Rows.Cast<DataRow>().SelectMany(row => row.ItemArray));
			viewer.Dispose();
		}

		[Fact]
		public void DeleteRemovesTheLoadAndItsReadingsOnceConfirmed()
		{
			string name = Prefix + "Deleted";
			InsertLoad(name, 2, 3);
			InsertReadings(name, Day.AddMinutes(30), 7, 8);
			Open();
			Select(name);
			// Yes answers the delete confirmation; exactly one message is recorded.
			dialogs.Answer(DialogResult.Yes);

			Click("btnDeleteLoad");

			Assert.Single(dialogs.Messages);
			Assert.Empty(Query("SELECT 1 FROM Load_Details WHERE Load_Name = @p0", name));
			Assert.Empty(Readings(name));
			Assert.DoesNotContain(name, Ui<ComboBox>("cmbLoadSelect").Items.Cast<object>().Select(item => item.ToString()));
			// It was the only load: nothing is left to view.
			Assert.False(Ui<Button>("btnCSVView").Visible);
		}
	}
}
