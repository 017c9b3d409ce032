using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.MarketNotices;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Licence;
using MySqlConnector;
using Xunit;

namespace lornelix.Tests
{
	/// <summary>
	/// The AEMO Market Notices plugin as the host joins it (a tab of a TabControl, Start()), behind the
	/// licence, on MARKETNOTICEDATA rows these tests insert (NOTICEID 9100000 to 9100099) and remove.
	/// </summary>
	public class MarketNoticesTests : IDisposable
	{
		const string PluginName = "AEMO Market Notices";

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

		MarketNoticesPlugin plugin;
		Form form;
		TabControl tabs;
		TabPage otherPage, page;
		Control ui;

		public MarketNoticesTests()
		{
			if (!DataAccessManager.DataSources.ContainsKey(DataAccessInitialisation.AemoDataSourceId))
				DataAccessInitialisation.Init(null, new TestLicence());
			Execute("DELETE FROM MARKETNOTICEDATA WHERE NOTICEID BETWEEN 9100000 AND 9100099");
		}

		public void Dispose()
		{
			if (form != null) form.Dispose();
			if (plugin != null) plugin.Dispose();
			Execute("DELETE FROM MARKETNOTICEDATA WHERE NOTICEID BETWEEN 9100000 AND 9100099");
		}

		static void Execute(string sql, params object[] values)
		{
			string connectionString = DataAccessManager.DataSources[DataAccessInitialisation.AemoDataSourceId].ActiveDatabaseType.ActiveConnString.Value;
			using (MySqlConnection connection = new MySqlConnection(connectionString))
			using (MySqlCommand command = new MySqlCommand(sql, connection))
			{
				connection.Open();
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				command.ExecuteNonQuery();
			}
		}

		static void Insert(int id, DateTime effective, string type, string reason)
		{
			Execute("INSERT INTO MARKETNOTICEDATA (NOTICEID, EFFECTIVEDATE, TYPEID, NOTICETYPE, LASTCHANGED, REASON, EXTERNALREFERENCE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
				id, effective, type, "Test notice type", effective, reason, "Test reference " + id);
		}

		/// <summary>Joins the plugin as FrameworkForm does: Interface into its own TabPage of a TabControl, then Start().</summary>
		void Host(bool selectOtherTab)
		{
			plugin = new MarketNoticesPlugin();
			ui = plugin.Interface;
			ui.Dock = DockStyle.Fill;
			form = new Form { Width = 900, Height = 700 };
			tabs = new TabControl { Dock = DockStyle.Fill };
			form.Controls.Add(tabs);
			otherPage = new TabPage("Other");
			page = new TabPage(plugin.Name);
			page.Controls.Add(ui);
			tabs.TabPages.Add(otherPage);
			tabs.TabPages.Add(page);
			tabs.SelectedTab = selectOtherTab ? otherPage : page;
			plugin.Start();
			form.Show();
		}

		T Find<T>(string name) where T : Control
		{
			return (T)ui.Controls.Find(name, true).Single();
		}

		ListView List { get { return Find<ListView>("notices_ListView"); } }

		/// <summary>The list's test notice ids, top to bottom.</summary>
		string[] Ids()
		{
			return List.Items.Cast<ListViewItem>().Select(item => item.Text).Where(id => id.StartsWith("91000")).ToArray();
		}

		/// <summary>Runs the UI thread's messages until the condition holds (10 s at most).</summary>
		static bool Until(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return condition();
		}

		/// <summary>Stands in for the 30-second timeout of the poll: signals the event its wait is registered on.</summary>
		void PollNow()
		{
			((AutoResetEvent)typeof(MarketNoticesPlugin_Interface).GetField("checkingWaitEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui)).Set();
		}

		void Click(string button)
		{
			Find<Button>(button).PerformClick();
			Application.DoEvents();
		}

		void ClickColumn(int column)
		{
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { new ColumnClickEventArgs(column) });
		}

		[Fact]
		public void APollShowsNewNoticesAndAlertsInTheTabTitleWhileAnotherTabIsSelected()
		{
			Insert(9100001, DateTime.Today, "MNTEST", "First");
			Host(true);
			Assert.True(Until(() => Ids().Length == 1));
			Assert.Equal(PluginName, page.Text);

			Insert(9100002, DateTime.Today, "MNTEST", "Second");
			PollNow();

			Assert.True(Until(() => Ids().Length == 2 && page.Text != PluginName));
			Assert.Contains("New Market Notice", page.Text + page.Text);
			tabs.SelectedTab = page;
			Assert.True(Until(() => page.Text == PluginName));
		}

		[Fact]
		public void ClickingAColumnHeaderSortsTheListAndSelectingANoticeShowsItsText()
		{
			Insert(9100011, DateTime.Today, "MNTEST-B", "Reason B");
			Insert(9100010, DateTime.Today, "MNTEST-A", "Line one of A\r\nline two of A");
			Host(false);
			Assert.True(Until(() => Ids().Length == 2));
			Assert.Equal(new[] { "9100011", "9100010" }, Ids());

			ClickColumn(3);
			Assert.Equal(new[] { "9100010", "9100011" }, Ids());
			ClickColumn(3);
			Assert.Equal(new[] { "9100011", "9100010" }, Ids());

			List.Items.Cast<ListViewItem>().Single(item => item.Text == "9100010").Selected = true;
			Application.DoEvents();
			Assert.Equal("NOTICE 9100010", Find<Label>("notice_Label").Text);
			string text = Find<RichTextBox>("notice_RichTextBox").Text;
			Assert.Contains("MNTEST-A", text);
			Assert.Contains("Test reference 9100010", text);
			Assert.Contains("Line one of A\nline two of A", text);
		}

		[Fact]
		public void TextSearchAndInclusiveDateRangeNarrowTheListAndResetRestoresIt()
		{
			Insert(9100021, DateTime.Today.AddHours(14.5), "MNTEST", "Interconnector outage today");
			Insert(9100022, DateTime.Today.AddDays(-1).AddHours(10), "MNTEST", "Interconnector outage yesterday");
			Insert(9100023, DateTime.Today.AddDays(-2).AddHours(10), "MNTEST", "Reserve notice");
			Host(false);
			Assert.True(Until(() => Ids().Length == 3));

			Find<TextBox>("txtSearch").Text = "interconnector";
			Click("btnSearch");
			Assert.Equal(new[] { "9100022", "9100021" }, Ids());

			Click("btnToggleAdvanced");
			Find<DateTimePicker>("dtpStart").Value = DateTime.Today;
			Find<DateTimePicker>("dtpEnd").Value = DateTime.Today;
			Click("btnSearch");
			Assert.Equal(new[] { "9100021" }, Ids());

			Click("btnReset");
			Assert.Equal(3, Ids().Length);
			Assert.Equal("<Type Search Text Here>", Find<TextBox>("txtSearch").Text);
		}
	}
}
