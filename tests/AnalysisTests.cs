/*
 * Drives the Analysis plugin through its own controls. Each test builds the plugin in a shown host
 * form and queues answers for the modal dialogs a button will raise. It then presses toolbar
 * buttons and checks tab pages, input lists and dialog messages. Name and ChooseFile are called
 * before the press that opens the name input or file dialog, so the handler is already registered
 * when that modal form appears. Every plugin, host form and temporary query file is kept in a
 * field, so Dispose can release or delete it after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.Analysis;
using lornelix.Plugins.Analysis.PredispatchVariance;
using lornelix.Plugins.Analysis.PriceDuration;
using LorneLix.Data.DatabaseAccess;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>A type that is no part of a saved query; counts how often a query file made one.</summary>
	[Serializable]
	public class NotAQuery
	{
		/// <summary>
		/// Raised from the OnDeserialized callback below. The refusal test expects it to stay at
		/// zero, which shows that no instance of this type was built from a query file. Being
		/// static, it is shared by all tests in the process.
		/// </summary>
		public static int Read;

		[System.Runtime.Serialization.OnDeserialized]
		void Deserialized(System.Runtime.Serialization.StreamingContext context)
		{
			Read++;
		}
	}

	/// <summary>
	/// The Analysis tab (003) as the host joins it: the plugin is created behind the licence, its Interface
	/// sits in a tab page of a shown form, and the tests press the toolbar buttons of its screens. Modal
	/// dialogs (name input, message boxes, file dialogs) are answered as a user would.
	/// </summary>
	public class AnalysisTests : IDisposable
	{
		/// <summary>
		/// Tab captions of the three analysers. The first test fixes their order in the tab
		/// control, and the others pass a caption to Analyser to pick one.
		/// </summary>
		const string Trends = "Trends (Market)", Duration = "Duration (Market)", Convergence = "Predispatch Convergence";

		/// <summary>
		/// Shared by every helper that answers a dialog. Its default answer is OK; tests switch it
		/// with Answer before pressing a button that asks for confirmation.
		/// </summary>
		readonly Dialogs dialogs = new Dialogs(DialogResult.OK);
		/// <summary>
		/// Temporary .dsd paths written by a test, deleted in Dispose even when the test fails.
		/// </summary>
		readonly List<string> files = new List<string>();
		AnalysisPlugin plugin;
		Form host;

		/// <summary>
		/// xUnit creates a new instance for each test, so data access is initialised with the test
		/// licence before every test, and the analysis mappings are read after that.
		/// </summary>
		public AnalysisTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			ReadAnalysisMappings();
		}

		/// <summary>
		/// The null checks cover tests that never call Open or never create a host form.
		/// </summary>
		public void Dispose()
		{
			if (plugin != null)
				plugin.Dispose();
			if (host != null)
				host.Dispose();
			dialogs.Dispose();
			foreach (string file in files)
				File.Delete(file);
		}

		/// <summary>Creates the plugin, shows its Interface in a tab page and starts it, as the host does.</summary>
		void Open()
		{
			plugin = new AnalysisPlugin();
			host = Host(plugin, 1000, 700);
		}

		/// <summary>
		/// Registers the answer for the next name input dialog: the handler fills in the name and
		/// presses OK. It must be set before pressing the button that opens the dialog.
		/// </summary>
		void Name(string name)
		{
			dialogs.On("frm_NameInput", form =>
			{
				((frm_NameInput)form).sName = name;
				Get<Button>(form, "btnOK").PerformClick();
			});
		}

		/// <summary>Types the path into a file dialog and presses its Open/Save button.</summary>
		void ChooseFile(string path)
		{
			// The file dialog form is reached through its owner field. The file name box and the
			// Open/Save button are private fields of FileDialog read by reflection, so the path is
			// entered the way a user types it.
			dialogs.On("DialogForm", form =>
			{
				object dialog = Get<object>(form, "owner");
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
			});
		}

		void NewQuery(usrc_AnalyserBase analyser, string name)
		{
			Name(name);
			Press(analyser, "tlbrQueryCommands", "tlbbNewQuery");
		}

		/// <summary>
		/// Gives the captions in the input selector as strings. Judging by the assertions, a new
		/// input is listed with the suffix *Not Yet Calculated*.
		/// </summary>
		static List<string> Inputs(usrc_AnalyserSheet sheet)
		{
			return Get<ComboBox>(sheet, "cmbSelectedInput").Items.Cast<object>().Select(i => i.ToString()).ToList();
		}

		[Fact]
		public void TheTabListsTheShownAnalysersAndEnablesWithAConfiguredAemoSource()
		{
			DataAccessManager.AddDataSource(new DataSource(DataAccessInitialisation.AemoDataSourceId, DataAccessInitialisation.DefaultConnectionString, true));
			DataAccessManager.TestDataSource(DataAccessInitialisation.AemoDataSourceId);
			Open();
			Assert.Equal(new[] { Trends, Duration, Convergence }, Get<TabControl>(plugin.Interface, "analysisTabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
			// Adding and testing the source does not enable the tab by itself; the Interface
			// follows the second Init below.
			Assert.False(plugin.Interface.Enabled);

			DataAccessInitialisation.Init(null, new TestLicence());
			Assert.True(plugin.Interface.Enabled);
		}

		[Fact]
		public void NewRenameAndRemoveQuery()
		{
			Open();
			// Each analyser keeps its own query tab control, so one new query per analyser gives
			// each exactly one tab.
			foreach (string name in new[] { Trends, Duration, Convergence })
			{
				usrc_AnalyserBase analyser = Analyser(plugin, name);
				NewQuery(analyser, "Q " + name);
				Assert.Equal(new[] { "Q " + name }, Queries(analyser).TabPages.Cast<TabPage>().Select(p => p.Text));
			}

			usrc_AnalyserBase trends = Analyser(plugin, Trends);
			Name("Renamed");
			Press(trends, "tlbrQueryCommands", "tlbbRenameQuery");
			Assert.Equal("Renamed", Queries(trends).SelectedTab.Text);
			Assert.Equal("Renamed", Sheet(trends).sQueryName);

			// Delete asks for confirmation; answering Yes removes the only query and leaves no
			// tab.
			dialogs.Answer(DialogResult.Yes);
			Press(trends, "tlbrQueryCommands", "tlbbDeleteQuery");
			Assert.Equal(0, Queries(trends).TabCount);
		}

		[Fact]
		public void NewCopyRenameAndDeleteInput()
		{
			Open();
			usrc_AnalyserBase trends = Analyser(plugin, Trends);
			NewQuery(trends, "Q");
			usrc_AnalyserSheet sheet = Sheet(trends);

			// The new input's default query text begins with today's date in the dd MMM yyyy hh:mm
			// tt format, as checked below.
			Name("Input 1 - Q");
			Press(sheet, "tlbrInputCommands", "tlbbNewInput");
			AnalyserControl form = Get<Analyser>(sheet, "_aAnalyser").acInputForm;
			Assert.StartsWith("Show me the raw 30 minute price in New South Wales between " + DateTime.Today.ToString("dd MMM yyyy hh:mm tt"), Get<QueryTextBox>(form, "theQueryTextBox").Text);
			Name("Copy of Input 1 - Q");
			Press(sheet, "tlbrInputCommands", "tlbbCopyInput");
			Name("Peak");
			Press(sheet, "tlbrInputCommands", "tlbbRenameInput");
			// The copy was renamed to Peak, so the list holds the original input and the renamed
			// copy, and neither has been calculated yet.
			Assert.Equal(new[] { "Input 1 - Q *Not Yet Calculated*", "Peak *Not Yet Calculated*" }, Inputs(sheet));

			dialogs.Answer(DialogResult.Yes);
			Press(sheet, "tlbrInputCommands", "tlbbDeleteInput");
			Assert.Equal(new[] { "Input 1 - Q *Not Yet Calculated*" }, Inputs(sheet));
			// Apart from the delete confirmation, no message box appeared during these steps.
			Assert.Empty(dialogs.Messages.Where(m => !m.StartsWith("Are you sure")));
		}

		[Fact]
		public void AQuerySavedToADsdFileLoadsBackIntoItsOwnAnalyserOnly()
		{
			Open();
			usrc_AnalyserBase duration = Analyser(plugin, Duration);
			NewQuery(duration, "Q");
			Name("Peak");
			Press(Sheet(duration), "tlbrInputCommands", "tlbbNewInput");
			// A GUID in the name keeps repeated or parallel runs from reading each other's file.
			string file = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N") + ".dsd");
			files.Add(file);
			ChooseFile(file);
			Press(duration, "tlbrQueryCommands", "tlbbSaveQuery");
			Assert.True(File.Exists(file));

			// Loading reuses the same path and asks for a name. That name becomes the caption of
			// the new query tab, which is then selected.
			ChooseFile(file);
			Name("Loaded");
			Press(duration, "tlbrQueryCommands", "tlbbLoadQuery");
			Assert.Equal(new[] { "Q", "Loaded" }, Queries(duration).TabPages.Cast<TabPage>().Select(p => p.Text));
			Assert.Equal("Loaded", Queries(duration).SelectedTab.Text);
			AnalysisInputList loaded = Sheet(duration).GetInputs();
			// The loaded query holds only the one input that was saved, with region NSW1 and today
			// as its start date.
			PDInput input = (PDInput)loaded.Cast<AnalysisInput>().Single();
			Assert.Equal("Peak", input.sName);
			Assert.Equal("NSW1", input.Region);
			Assert.Equal(DateTime.Today, input.StartDate);

			// Loading the same file into another analyser is refused with a message naming the
			// analyser the query came from, and no tab is added.
			usrc_AnalyserBase trends = Analyser(plugin, Trends);
			ChooseFile(file);
			Name("Wrong");
			Press(trends, "tlbrQueryCommands", "tlbbLoadQuery");
			Assert.Equal(0, Queries(trends).TabCount);
			Assert.Contains("The Query you are trying to load is not compatible with this Analyser. The Query you selected is for the Duration (Market) Analyser.", dialogs.Messages);
		}

		[Fact]
		public void AQueryFileNamingAnotherTypeIsRefused()
		{
			Open();
			string file = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N") + ".dsd");
			files.Add(file);
			// The file is a SOAP envelope whose only body element names NotAQuery rather than a
			// query type.
			File.WriteAllText(file, "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>"
				+ "<a1:NotAQuery id=\"ref-1\" xmlns:a1=\"http://schemas.microsoft.com/clr/nsassem/lornelix.Tests/pelriTro.Tests\"></a1:NotAQuery>"
				+ "</SOAP-ENV:Body></SOAP-ENV:Envelope>");

			// The file is offered twice, once through the Duration toolbar's Load button and once
			// through the Interface's LoadQuery. Both attempts must end in an error message, and
			// NotAQuery's callback must never run.
			ChooseFile(file);
			Name("Other");
			Press(Analyser(plugin, Duration), "tlbrQueryCommands", "tlbbLoadQuery");
			ChooseFile(file);
			((AnalysisInterface)plugin.Interface).LoadQuery();
			Assert.Equal(0, NotAQuery.Read);
			Assert.Equal(2, dialogs.Messages.Count(m => m.StartsWith("The Query failed to Load.") || m.StartsWith("Could not load chart.")));
		}

		/// <summary>The sheet with one tab per query: its charts list and label the series added, and New Input / Save Changes keep the input.</summary>
		[Fact]
		public void TheChartTabSheetKeepsItsInputsAndListsItsSeries()
		{
			// The sheet is built directly on a PDAnalyser, without the plugin, and placed on a
			// shown form before its chart tab is created.
			host = new Form { Width = 1000, Height = 700 };
			AnalyserSheet sheet = new AnalyserSheet(null, new PDAnalyser());
			host.Controls.Add(sheet);
			host.Show();
			sheet.CreateNewChartTab(true);
			ChartTabPage tab = (ChartTabPage)sheet.ChartsTabControl.SelectedTab;
			AnalysisChartControl chart = (AnalysisChartControl)tab.alCharts[0];
			// An empty chart shows its information label; adding a series hides it.
			Assert.True(chart.lblInformation.Visible);

			// The series table uses the XValue and YValue names and types that AppData fills, as
			// DataTests checks.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("XValue", typeof(DateTime));
			data.Columns.Add("YValue", typeof(double));
			data.Rows.Add(DateTime.Today, 1.0);
			chart.AddSeries(new AnalysisSeries(null, data, new SeriesParameters("Price", AnalysisSeriesType.LINE), true));
			Assert.False(chart.lblInformation.Visible);
			Assert.Equal(new[] { "Price" }, Get<ComboBox>(chart, "cmbSeriesSelect").Items.Cast<AnalysisSeries>().Select(s => s.Name));

			Name("Peak");
			Get<Button>(sheet, "btnNew").PerformClick();
			// btnNew adds one input, named through the dialog, and makes it the selected input.
			AnalysisInput added = tab.aiSelectedInput;
			Assert.Equal("Peak", Assert.IsType<PDInput>(Assert.Single(tab.qlQueryInputs)).sName);
			Get<Button>(sheet, "btnSave").PerformClick();
			// Save Changes replaces the selected input with a new object. That object is the
			// single entry in the tab's input list and keeps the name Peak.
			Assert.NotSame(added, tab.aiSelectedInput);
			Assert.Same(tab.aiSelectedInput, Assert.Single(tab.qlQueryInputs));
			Assert.Equal("Peak", tab.aiSelectedInput.sName);
		}

		[Fact]
		public void HelpShowsTheAnalysersHelpPage()
		{
			Open();
			Press(Analyser(plugin, Convergence), "tlbrQueryCommands", "tlbbHelp");
			// The help page is the form held in the Interface's _helpPage field; for the
			// Convergence analyser, its first nested control is a PV_Welcome page.
			Form help = Get<Form>(plugin.Interface, "_helpPage");
			Assert.True(help.Visible);
			Assert.IsType<PV_Welcome>(help.Controls[0].Controls[0]);
		}

		[Fact]
		public void AnEmptyNameIsRefusedWithAMessage()
		{
			Open();
			usrc_AnalyserBase trends = Analyser(plugin, Trends);
			bool stillOpen = false;
			// Replaces Name for this test: the handler enters an empty name, records whether OK
			// left the dialog open (DialogResult still None), then sets Cancel so the modal loop
			// ends.
			dialogs.On("frm_NameInput", form =>
			{
				((frm_NameInput)form).sName = "";
				Get<Button>(form, "btnOK").PerformClick();
				stillOpen = form.DialogResult == DialogResult.None;
				form.DialogResult = DialogResult.Cancel;
			});
			Press(trends, "tlbrQueryCommands", "tlbbNewQuery");
			Assert.True(stillOpen);
			// The refusal is reported by exactly one message, and the cancelled dialog creates no
			// query.
			Assert.Equal(new[] { "Please enter a name." }, dialogs.Messages);
			Assert.Equal(0, Queries(trends).TabCount);
		}
	}
}
