using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.Analysis;
using lornelix.Plugins.Analysis.PredispatchVariance;
using lornelix.Plugins.Analysis.PriceDuration;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Licence;
using Xunit;

namespace lornelix.Tests
{
	/// <summary>
	/// The Analysis tab (003) as the host joins it: the plugin is created behind the licence, its Interface
	/// sits in a tab page of a shown form, and the tests press the toolbar buttons of its screens. Modal
	/// dialogs (name input, message boxes, file dialogs) are answered as a user would.
	/// </summary>
	public class AnalysisTests : IDisposable
	{
		const string Trends = "Trends (Market)", Duration = "Duration (Market)", Convergence = "Predispatch Convergence";
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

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

		/// <summary>
		/// Answers modal forms while the code waits in ShowDialog: the next queued step runs on the form of
		/// the type it names. Message boxes no step names are recorded and answered OK.
		/// </summary>
		class Dialogs : IDisposable
		{
			readonly Queue<Tuple<string, Action<Form>>> steps = new Queue<Tuple<string, Action<Form>>>();
			readonly HashSet<Form> seen = new HashSet<Form>();
			readonly Timer timer = new Timer { Interval = 50 };
			public readonly List<string> Messages = new List<string>();

			public Dialogs()
			{
				timer.Tick += Tick;
				timer.Start();
			}

			public void On(string formType, Action<Form> action)
			{
				steps.Enqueue(Tuple.Create(formType, action));
			}

			void Tick(object sender, EventArgs e)
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!form.Visible || !form.Modal || seen.Contains(form))
						continue;
					seen.Add(form);
					string type = form.GetType().Name;
					if (type == "MessageBoxForm")
						Messages.Add((string)form.GetType().GetField("msgbox_text", Any).GetValue(form));
					if (steps.Count > 0 && steps.Peek().Item1 == type)
					{
						Action<Form> action = steps.Dequeue().Item2;
						form.BeginInvoke(new MethodInvoker(() => action(form)));
					}
					else
						form.DialogResult = type == "MessageBoxForm" ? DialogResult.OK : DialogResult.Cancel;
				}
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}

		readonly Dialogs dialogs = new Dialogs();
		readonly List<string> files = new List<string>();
		AnalysisPlugin plugin;
		Form host;

		public AnalysisTests()
		{
			DataAccessInitialisation.Init(null, new TestLicence());
			// The program reads both mapping files from beside its exe; under the test runner that is the
			// runner's folder, so they are read from beside the test assembly instead.
			string dir = Path.GetDirectoryName(typeof(AnalysisTests).Assembly.Location);
			if (RegionMappingAccess.Data.Region.Count == 0)
				RegionMappingAccess.Data.ReadXml(Path.Combine(dir, "RegionMappingConfig.xml"));
			if (RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.Count == 0)
				RegionPredispatchPriceSensitivitiesMappingAccess.Data.ReadXml(Path.Combine(dir, "RegionPredispatchPriceSensitivitiesMappingConfig.xml"));
		}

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

		/// <summary>
		/// Registers the AEMO source as app.config configures it (a configured string, not the default),
		/// which is what enables the screen.
		/// </summary>
		static void ConfigureAemoSource(bool defaultString)
		{
			DataAccessManager.AddDataSource(new DataSource(DataAccessInitialisation.AemoDataSourceId, DataAccessInitialisation.DefaultConnectionString, defaultString));
			DataAccessManager.TestDataSource(DataAccessInitialisation.AemoDataSourceId);
		}

		/// <summary>Creates the plugin, shows its Interface in a tab page and starts it, as the host does.</summary>
		void Open()
		{
			plugin = new AnalysisPlugin();
			host = new Form { Size = new System.Drawing.Size(1000, 700) };
			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			TabPage page = new TabPage(plugin.Name);
			Control ui = plugin.Interface;
			ui.Dock = DockStyle.Fill;
			page.Controls.Add(ui);
			tabs.TabPages.Add(page);
			host.Controls.Add(tabs);
			host.Show();
			plugin.Start();
			Application.DoEvents();
		}

		static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, Any).GetValue(owner);
		}

		TabControl AnalyserTabs
		{
			get { return Get<TabControl>(plugin.Interface, "analysisTabControl"); }
		}

		/// <summary>Selects the analyser's tab and returns the control with its query toolbar.</summary>
		usrc_AnalyserBase Analyser(string name)
		{
			TabPage page = AnalyserTabs.TabPages.Cast<TabPage>().Single(p => p.Text == name);
			AnalyserTabs.SelectedTab = page;
			Application.DoEvents();
			return (usrc_AnalyserBase)page.Controls[0];
		}

		static TabControl Queries(usrc_AnalyserBase analyser)
		{
			return Get<TabControl>(analyser, "tabcQueries");
		}

		static usrc_AnalyserSheet Sheet(usrc_AnalyserBase analyser)
		{
			return ((tabp_AnalyserSheet)Queries(analyser).SelectedTab).usrcAnalyserSheet;
		}

		/// <summary>Presses a toolbar button as a click does.</summary>
		static void Press(Control owner, string toolbar, string button)
		{
			typeof(ToolBar).GetMethod("OnButtonClick", Any).Invoke(Get<ToolBar>(owner, toolbar),
				new object[] { new ToolBarButtonClickEventArgs(Get<ToolBarButton>(owner, button)) });
			Application.DoEvents();
		}

		void Name(string name)
		{
			dialogs.On("frm_NameInput", form =>
			{
				((frm_NameInput)form).sName = name;
				Get<Button>(form, "btnOK").PerformClick();
			});
		}

		void Answer(DialogResult result)
		{
			dialogs.On("MessageBoxForm", form => form.DialogResult = result);
		}

		/// <summary>Types the path into a file dialog and presses its Open/Save button.</summary>
		void ChooseFile(string path)
		{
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

		static List<string> Inputs(usrc_AnalyserSheet sheet)
		{
			return Get<ComboBox>(sheet, "cmbSelectedInput").Items.Cast<object>().Select(i => i.ToString()).ToList();
		}

		[Fact]
		public void TheTabListsTheShownAnalysersAndEnablesWithAConfiguredAemoSource()
		{
			ConfigureAemoSource(true);
			Open();
			Assert.Equal(new[] { Trends, Duration, Convergence }, AnalyserTabs.TabPages.Cast<TabPage>().Select(p => p.Text));
			Assert.False(plugin.Interface.Enabled);

			ConfigureAemoSource(false);
			Assert.True(plugin.Interface.Enabled);
		}

		[Fact]
		public void NewRenameAndRemoveQuery()
		{
			ConfigureAemoSource(false);
			Open();
			foreach (string name in new[] { Trends, Duration, Convergence })
			{
				usrc_AnalyserBase analyser = Analyser(name);
				NewQuery(analyser, "Q " + name);
				Assert.Equal(new[] { "Q " + name }, Queries(analyser).TabPages.Cast<TabPage>().Select(p => p.Text));
			}

			usrc_AnalyserBase trends = Analyser(Trends);
			Name("Renamed");
			Press(trends, "tlbrQueryCommands", "tlbbRenameQuery");
			Assert.Equal("Renamed", Queries(trends).SelectedTab.Text);
			Assert.Equal("Renamed", Sheet(trends).sQueryName);

			Answer(DialogResult.Yes);
			Press(trends, "tlbrQueryCommands", "tlbbDeleteQuery");
			Assert.Equal(0, Queries(trends).TabCount);
		}

		[Fact]
		public void NewCopyRenameAndDeleteInput()
		{
			ConfigureAemoSource(false);
			Open();
			usrc_AnalyserBase trends = Analyser(Trends);
			NewQuery(trends, "Q");
			usrc_AnalyserSheet sheet = Sheet(trends);

			Name("Input 1 - Q");
			Press(sheet, "tlbrInputCommands", "tlbbNewInput");
			AnalyserControl form = Get<Analyser>(sheet, "_aAnalyser").acInputForm;
			Assert.StartsWith("Show me the raw 30 minute price in New South Wales between " + DateTime.Today.ToString("dd MMM yyyy hh:mm tt"), Get<QueryTextBox>(form, "theQueryTextBox").Text);
			Name("Copy of Input 1 - Q");
			Press(sheet, "tlbrInputCommands", "tlbbCopyInput");
			Name("Peak");
			Press(sheet, "tlbrInputCommands", "tlbbRenameInput");
			Assert.Equal(new[] { "Input 1 - Q *Not Yet Calculated*", "Peak *Not Yet Calculated*" }, Inputs(sheet));

			Answer(DialogResult.Yes);
			Press(sheet, "tlbrInputCommands", "tlbbDeleteInput");
			Assert.Equal(new[] { "Input 1 - Q *Not Yet Calculated*" }, Inputs(sheet));
			Assert.Empty(dialogs.Messages.Where(m => !m.StartsWith("Are you sure")));
		}

		[Fact]
		public void AQuerySavedToADsdFileLoadsBackIntoItsOwnAnalyserOnly()
		{
			ConfigureAemoSource(false);
			Open();
			usrc_AnalyserBase duration = Analyser(Duration);
			NewQuery(duration, "Q");
			Name("Peak");
			Press(Sheet(duration), "tlbrInputCommands", "tlbbNewInput");
			string file = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N") + ".dsd");
			files.Add(file);
			ChooseFile(file);
			Press(duration, "tlbrQueryCommands", "tlbbSaveQuery");
			Assert.True(File.Exists(file));

			ChooseFile(file);
			Name("Loaded");
			Press(duration, "tlbrQueryCommands", "tlbbLoadQuery");
			Assert.Equal(new[] { "Q", "Loaded" }, Queries(duration).TabPages.Cast<TabPage>().Select(p => p.Text));
			Assert.Equal("Loaded", Queries(duration).SelectedTab.Text);
			AnalysisInputList loaded = Sheet(duration).GetInputs();
			PDInput input = (PDInput)loaded.Cast<AnalysisInput>().Single();
			Assert.Equal("Peak", input.sName);
			Assert.Equal("NSW1", input.Region);
			Assert.Equal(DateTime.Today, input.StartDate);

			usrc_AnalyserBase trends = Analyser(Trends);
			ChooseFile(file);
			Name("Wrong");
			Press(trends, "tlbrQueryCommands", "tlbbLoadQuery");
			Assert.Equal(0, Queries(trends).TabCount);
			Assert.Contains("The Query you are trying to load is not compatible with this Analyser. The Query you selected is for the Duration (Market) Analyser.", dialogs.Messages);
		}

		[Fact]
		public void HelpShowsTheAnalysersHelpPage()
		{
			ConfigureAemoSource(false);
			Open();
			Press(Analyser(Convergence), "tlbrQueryCommands", "tlbbHelp");
			Form help = Get<Form>(plugin.Interface, "_helpPage");
			Assert.True(help.Visible);
			Assert.IsType<PV_Welcome>(help.Controls[0].Controls[0]);
		}

		[Fact]
		public void AnEmptyNameIsRefusedWithAMessage()
		{
			ConfigureAemoSource(false);
			Open();
			usrc_AnalyserBase trends = Analyser(Trends);
			bool stillOpen = false;
			dialogs.On("frm_NameInput", form =>
			{
				((frm_NameInput)form).sName = "";
				Get<Button>(form, "btnOK").PerformClick();
				stillOpen = form.DialogResult == DialogResult.None;
				form.DialogResult = DialogResult.Cancel;
			});
			Press(trends, "tlbrQueryCommands", "tlbbNewQuery");
			Assert.True(stillOpen);
			Assert.Equal(new[] { "Please enter a name." }, dialogs.Messages);
			Assert.Equal(0, Queries(trends).TabCount);
		}
	}
}
