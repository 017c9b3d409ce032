/*
 * Drives the Market Notices plugin's interface end to end against real MARKETNOTICEDATA rows: each
 * test inserts notices, hosts the plugin on a shown form, then waits, clicks or invokes protected
 * handlers and reads the list, labels and tab title. xUnit builds a new instance per test, so the
 * constructor and Dispose clear the test id range around every test. Host must run before Find,
 * List or Ids, because they search the ui it sets.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.Plugins.MarketNotices;
using Xunit;
using static lornelix.Tests.TestSupport;

namespace lornelix.Tests
{
	/// <summary>
	/// The AEMO Market Notices plugin as the host joins it (a tab of a TabControl, Start()), behind the
	/// licence, on MARKETNOTICEDATA rows these tests insert (NOTICEID 9100000 to 9100099) and remove.
	/// </summary>
	public class MarketNoticesTests : IDisposable
	{
		const string PluginName = "AEMO Market Notices";

		MarketNoticesPlugin plugin;
		Form form;
		TabPage page;
		Control ui;

		public MarketNoticesTests()
		{
			// The data layer is initialised with the test licence before any plugin is built.
			DataAccessInitialisation.Init(null, new TestLicence());
			// Clears rows that an earlier run may have left, so the counts the tests assert start
			// from zero.
			Execute("DELETE FROM MARKETNOTICEDATA WHERE NOTICEID BETWEEN 9100000 AND 9100099");
		}

		public void Dispose()
		{
			if (form != null) form.Dispose();
			if (plugin != null) plugin.Dispose();
			Execute("DELETE FROM MARKETNOTICEDATA WHERE NOTICEID BETWEEN 9100000 AND 9100099");
		}

		static void Insert(int id, DateTime effective, string type, string reason)
		{
			Execute("INSERT INTO MARKETNOTICEDATA (NOTICEID, EFFECTIVEDATE, TYPEID, NOTICETYPE, LASTCHANGED, REASON, EXTERNALREFERENCE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
				id, effective, type, "Test notice type", effective, reason, "Test reference " + id);
		}

		/// <summary>
		/// With selectOtherTab, an "Other" page comes first and stays selected, so the plugin's tab
		/// is hidden while it loads and polls.
		/// </summary>
		void Host(bool selectOtherTab)
		{
			plugin = new MarketNoticesPlugin();
			ui = plugin.Interface;
			form = TestSupport.Host(plugin, 900, 700, selectOtherTab ? "Other" : null);
			// TestSupport.Host put the interface directly in the plugin's TabPage, so its parent
			// is that page.
			page = (TabPage)ui.Parent;
		}

		T Find<T>(string name) where T : Control
		{
			// Searches nested controls; Single throws unless exactly one control has the name.
			return (T)ui.Controls.Find(name, true).Single();
		}

		ListView List { get { return Find<ListView>("notices_ListView"); } }

		/// <summary>The list's test notice ids, top to bottom.</summary>
		string[] Ids()
		{
			// Keeps only ids starting "91000", so notices already in the table don't change the
			// counts.
			return List.Items.Cast<ListViewItem>().Select(item => item.Text).Where(id => id.StartsWith("91000")).ToArray();
		}

		/// <summary>Stands in for the 30-second timeout of the poll: signals the event its wait is registered on.</summary>
		void PollNow()
		{
			((AutoResetEvent)typeof(MarketNoticesPlugin_Interface).GetField("checkingWaitEvent", Any).GetValue(ui)).Set();
		}

		void Click(string button)
		{
			Find<Button>(button).PerformClick();
			// Lets the handlers queued by the click run before the test reads the list.
			Application.DoEvents();
		}

		void ClickColumn(int column)
		{
			// Calls the protected handler a header click raises.
			typeof(ListView).GetMethod("OnColumnClick", Any).Invoke(List, new object[] { new ColumnClickEventArgs(column) });
		}

		[Fact]
		public void APollShowsNewNoticesAndAlertsInTheTabTitleWhileAnotherTabIsSelected()
		{
			Insert(9100001, DateTime.Today, "MNTEST", "First");
			Host(true);
			// Until pumps messages for up to 10 s while the notices load in the background.
			Assert.True(Until(() => Ids().Length == 1));
			Assert.Equal(PluginName, page.Text);

			Insert(9100002, DateTime.Today, "MNTEST", "Second");
			PollNow();

			// The poll adds the second notice, and because another tab is selected the title
			// changes to an alert.
			Assert.True(Until(() => Ids().Length == 2 && page.Text != PluginName));
			Assert.Contains("New Market Notice", page.Text + page.Text);
			((TabControl)page.Parent).SelectedTab = page;
			// Selecting the plugin's page restores the plain title.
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

			// The first click on column 3 puts A's notice before B's, and a second click reverses
			// the order.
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
			// The RichTextBox stores line breaks as "\n", so the reason's "\r\n" reads back as
			// "\n".
			Assert.Contains("Line one of A\nline two of A", text);
		}

		[Fact]
		public void TextSearchAndInclusiveDateRangeNarrowTheListAndResetRestoresIt()
		{
			// The notice is effective at 14:30 today, so the one-day range below only keeps it if
			// the end date covers the whole day.
			Insert(9100021, DateTime.Today.AddHours(14.5), "MNTEST", "Interconnector outage today");
			Insert(9100022, DateTime.Today.AddDays(-1).AddHours(10), "MNTEST", "Interconnector outage yesterday");
			Insert(9100023, DateTime.Today.AddDays(-2).AddHours(10), "MNTEST", "Reserve notice");
			Host(false);
			Assert.True(Until(() => Ids().Length == 3));

			// Lower-case search text still matches "Interconnector", so 9100023 drops out.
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

		[Fact]
		public void LockAndUnlockWorkBeforeThePageIsFirstRead()
		{
			plugin = new MarketNoticesPlugin();
			plugin.Lock();
			ui = plugin.Interface;
			Assert.False(List.Enabled);
			plugin.Dispose();

			plugin = new MarketNoticesPlugin();
			plugin.Unlock();
			ui = plugin.Interface;
			Assert.True(List.Enabled);
		}

		[Fact]
		public void NoticesWithEmptyFieldsOrRtfCharactersAreFoundAndShown()
		{
			Insert(9100031, DateTime.Today, "MNTEST", @"Interconnector C:\AEMO\{x} ends");
			// 9100032 has no reason, type or reference, and 9100033 below has no effective date
			// either.
			Execute("INSERT INTO MARKETNOTICEDATA (NOTICEID, EFFECTIVEDATE, LASTCHANGED) VALUES (@p0, @p1, @p1)", 9100032, DateTime.Today);
			Execute("INSERT INTO MARKETNOTICEDATA (NOTICEID, LASTCHANGED) VALUES (@p0, @p1)", 9100033, DateTime.Today);
			Host(false);
			Assert.True(Until(() => Ids().Length == 3));

			// The search matches 9100031 by its reason and 9100032 by its id, while 9100033
			// matches neither.
			Find<TextBox>("txtSearch").Text = "interconnector 9100032";
			Click("btnSearch");
			Assert.Equal(new[] { "9100032", "9100031" }, Ids());

			Click("btnToggleAdvanced");
			Assert.True(Find<DateTimePicker>("dtpStart").Value <= DateTime.Today);
			Find<DateTimePicker>("dtpStart").Value = DateTime.Today;
			Find<DateTimePicker>("dtpEnd").Value = DateTime.Today;
			Click("btnSearch");
			Assert.Equal(new[] { "9100032", "9100031" }, Ids());

			List.Items.Cast<ListViewItem>().Single(item => item.Text == "9100031").Selected = true;
			Application.DoEvents();
			// Backslashes and braces are RTF control characters, yet they appear literally in the
			// shown text.
			Assert.Contains(@"Interconnector C:\AEMO\{x} ends", Find<RichTextBox>("notice_RichTextBox").Text);
		}
	}
}
