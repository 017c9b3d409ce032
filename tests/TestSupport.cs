using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins;
using lornelix.Plugins.Analysis;
using LorneLix.Licence;
using MySqlConnector;

namespace lornelix.Tests
{
	/// <summary>ILicence test double: the tests begin behind the licence with it.</summary>
	class TestLicence : ILicence
	{
		public string RegisteredTo { get { return "Tests"; } }
		public int LicenceId { get { return 1; } }
		public string LicenceName { get { return "Tests"; } }
		public DateTime ExpiryDate { get { return DateTime.MaxValue; } }
		public string Product { get { return "pelriTro"; } }
		public string ProgramName { get { return "pelriTro"; } }
		public string ProgramVersion { get { return "1.0.0"; } }
	}

	/// <summary>Helpers the test classes share (used through <c>using static</c>).</summary>
	static class TestSupport
	{
		public const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		/// <summary>Runs sql on the database tests/app.config names, with values as @p0, @p1, ...</summary>
		public static void Execute(string sql, params object[] values)
		{
			using (MySqlConnection connection = Connect())
			using (MySqlCommand command = Command(sql, connection, values))
				command.ExecuteNonQuery();
		}

		/// <summary>The rows sql reads, with values as @p0, @p1, ...</summary>
		public static List<object[]> Query(string sql, params object[] values)
		{
			List<object[]> rows = new List<object[]>();
			using (MySqlConnection connection = Connect())
			using (MySqlCommand command = Command(sql, connection, values))
			using (MySqlDataReader reader = command.ExecuteReader())
				while (reader.Read())
				{
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					rows.Add(row);
				}
			return rows;
		}

		static MySqlConnection Connect()
		{
			MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings[DataAccessInitialisation.AemoDataSourceId].ConnectionString);
			connection.Open();
			return connection;
		}

		static MySqlCommand Command(string sql, MySqlConnection connection, object[] values)
		{
			MySqlCommand command = new MySqlCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			return command;
		}

		/// <summary>Stores (time, value) pairs of a data type in time_series_value.</summary>
		public static void InsertValues(string dataType, params object[] timesAndValues)
		{
			for (int i = 0; i < timesAndValues.Length; i += 2)
				Execute("INSERT INTO time_series_value (DataTypeId, XValue, YValue) VALUES (@p0, @p1, @p2)", dataType, timesAndValues[i], timesAndValues[i + 1]);
		}

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, Any).GetValue(owner);
		}

		/// <summary>Presses a toolbar button as a click does.</summary>
		public static void Press(Control owner, string toolbar, string button)
		{
			typeof(ToolBar).GetMethod("OnButtonClick", Any).Invoke(Get<ToolBar>(owner, toolbar),
				new object[] { new ToolBarButtonClickEventArgs(Get<ToolBarButton>(owner, button)) });
			Application.DoEvents();
		}

		/// <summary>Runs the UI thread's messages until the condition holds (10 s at most).</summary>
		public static bool Until(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}

		/// <summary>Selects the Analysis tab's page of the named analyser and returns the control with its query toolbar.</summary>
		public static usrc_AnalyserBase Analyser(AnalysisPlugin plugin, string name)
		{
			TabControl analysers = Get<TabControl>(plugin.Interface, "analysisTabControl");
			TabPage page = analysers.TabPages.Cast<TabPage>().Single(p => p.Text == name);
			analysers.SelectedTab = page;
			Application.DoEvents();
			return (usrc_AnalyserBase)page.Controls[0];
		}

		public static TabControl Queries(usrc_AnalyserBase analyser)
		{
			return Get<TabControl>(analyser, "tabcQueries");
		}

		/// <summary>The sheet of the analyser's selected query.</summary>
		public static usrc_AnalyserSheet Sheet(usrc_AnalyserBase analyser)
		{
			return ((tabp_AnalyserSheet)Queries(analyser).SelectedTab).usrcAnalyserSheet;
		}

		/// <summary>
		/// Reads the Analysis region mappings that the program reads from beside its exe (Application.StartupPath):
		/// under the test runner that is the runner's folder, so they are read from beside this assembly.
		/// </summary>
		public static void ReadAnalysisMappings()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			if (RegionMappingAccess.Data.Region.Count == 0)
				RegionMappingAccess.Data.ReadXml(Path.Combine(dir, "RegionMappingConfig.xml"));
			if (RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.Count == 0)
				RegionPredispatchPriceSensitivitiesMappingAccess.Data.ReadXml(Path.Combine(dir, "RegionPredispatchPriceSensitivitiesMappingConfig.xml"));
		}

		/// <summary>
		/// Joins the plugin as FrameworkForm does: its Interface (Dock Fill) in its own TabPage of a TabControl,
		/// then Start(), on a shown form of the given size. A page named otherTab comes first and stays selected.
		/// </summary>
		public static Form Host(IClientPlugin plugin, int width, int height, string otherTab = null)
		{
			Form form = new Form { Width = width, Height = height };
			TabControl tabs = new TabControl { Dock = DockStyle.Fill };
			form.Controls.Add(tabs);
			if (otherTab != null)
				tabs.TabPages.Add(new TabPage(otherTab));
			Control ui = plugin.Interface;
			TabPage page = new TabPage(plugin.Name);
			tabs.TabPages.Add(page);
			ui.Dock = DockStyle.Fill;
			page.Controls.Add(ui);
			plugin.Start();
			form.Show();
			Application.DoEvents();
			return form;
		}
	}

	/// <summary>
	/// Answers modal forms from a timer while the code under test waits in ShowDialog: the next queued step runs
	/// on the form of the type it names (posted to that form's loop, so nested dialogs are answered too). Message
	/// boxes are recorded in Messages, and those no step names get the given answer; other unexpected modal
	/// forms, and steps that throw, are recorded in Errors and cancelled.
	/// </summary>
	class Dialogs : IDisposable
	{
		readonly Queue<Tuple<string, Action<Form>>> steps = new Queue<Tuple<string, Action<Form>>>();
		readonly HashSet<Form> seen = new HashSet<Form>();
		readonly Timer timer = new Timer { Interval = 50 };
		readonly DialogResult messageAnswer;
		public readonly List<string> Messages = new List<string>();
		public readonly List<string> Errors = new List<string>();

		public Dialogs(DialogResult messageAnswer)
		{
			this.messageAnswer = messageAnswer;
			timer.Tick += Tick;
			timer.Start();
		}

		public void On(string formType, Action<Form> action)
		{
			steps.Enqueue(Tuple.Create(formType, action));
		}

		/// <summary>Answers the next message box with the given button.</summary>
		public void Answer(DialogResult result)
		{
			On("MessageBoxForm", form => form.DialogResult = result);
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
					Messages.Add(TestSupport.Get<string>(form, "msgbox_text"));
				if (steps.Count > 0 && steps.Peek().Item1 == type)
				{
					Action<Form> action = steps.Dequeue().Item2;
					form.BeginInvoke(new MethodInvoker(() =>
					{
						try { action(form); }
						catch (Exception ex) { Errors.Add(type + ": " + ex); form.DialogResult = DialogResult.Cancel; }
					}));
				}
				else if (type == "MessageBoxForm")
					form.DialogResult = messageAnswer;
				else
				{
					Errors.Add("unexpected " + type);
					form.DialogResult = DialogResult.Cancel;
				}
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
