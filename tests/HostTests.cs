/*
 * Starts the framework form inside the test process with a test licence and checks its tabs, its
 * menu, its saved window state and its error dialog. A last test runs the built executable under
 * mono and checks that the start stops at the licence check. StartBehindTheLicence calls the
 * startup steps in a fixed order: licence accessor, splash screen, the non-public
 * LoadFrameworkForm, data access, analysis mappings, settings, then Initialise. The restart test
 * relies on SaveSettings writing ApplicationSettings that Load and a second start read back.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using lornelix.Data.DataAccess;
using lornelix.pelriTro;
using lornelix.Plugins;
using LorneLix.Licence;
using Xunit;

namespace lornelix.Tests
{
	public class HostTests
	{
		/// <summary>
		/// The folder holding the test assembly; the last test takes the build configuration and
		/// framework folder names from it.
		/// </summary>
		static readonly string TestDirectory = Path.GetDirectoryName(typeof(HostTests).Assembly.Location);

		/// <summary>
		/// Does what Startup.Main does after the licence check, with a test licence; tests/app.config
		/// is the active config and carries the Display plugin's settings as the program's has them.
		/// </summary>
		static FrameworkForm StartBehindTheLicence()
		{
			ILicence licence = new TestLicence();
			// The accessor always returns the same TestLicence, so Startup.Licence below is that
			// instance.
			Startup.SetLicenceAccessor(() => licence);
			// The splash screen is static and is reused across starts; only the first start
			// creates it.
			if (Startup.splashScreenForm == null)
				Startup.splashScreenForm = new SplashScreen();
			// LoadFrameworkForm is non-public, so reflection invokes it as a static method with no
			// arguments.
			FrameworkForm form = (FrameworkForm)typeof(Startup).GetMethod("LoadFrameworkForm", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			DataAccessInitialisation.Init(form, Startup.Licence);
			TestSupport.ReadAnalysisMappings();
			AppData.LoadSettings(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), Startup.splashScreenForm, Startup.Licence);
			form.Initialise();
			return form;
		}

		static TabControl Tabs(Form form)
		{
			// Single throws unless the form has exactly one TabControl, so this helper also checks
			// that there is exactly one.
			return form.Controls.OfType<TabControl>().Single();
		}

		[Fact]
		public void InitialiseGivesOneTabPerPluginInSortKeyOrderAndTheSelectedTabsMenu()
		{
			using (FrameworkForm form = StartBehindTheLicence())
			{
				TabControl tabs = Tabs(form);

				// Tabs follow the plugins' sort keys, and each page holds a single control, that
				// plugin's interface type.
				Assert.Equal(new[] { "Display", "Analysis", "myLoads", "AEMO Market Notices" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
				Assert.Equal(new[] { "DisplayPlugin_Interface", "AnalysisInterface", "LoadProfilesPlugin_Interface", "MarketNoticesPlugin_Interface" },
					tabs.TabPages.Cast<TabPage>().Select(page => page.Controls.Cast<Control>().Single().GetType().Name));

				form.Show();
				tabs.SelectedIndex = 0;
				// The menu bar carries only the selected plugin's menu: Display brings one item
				// and Analysis brings none.
				Assert.Equal(new[] { "Display" }, form.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text));
				tabs.SelectedIndex = 1;
				Assert.Empty(form.Menu.MenuItems);
			}
		}

		[Fact]
		public void ClosingDisposesThePluginsAndTheNextStartGivesBackTheWindowBoundsAndSelectedPlugin()
		{
			Rectangle bounds = new Rectangle(40, 30, 900, 640);
			ClientPluginBase[] plugins;
			using (FrameworkForm form = StartBehindTheLicence())
			{
				TabControl tabs = Tabs(form);
				// Each page's Tag holds its plugin; the plugins are collected before closing so
				// their disposal can be checked after the using block.
				plugins = tabs.TabPages.Cast<TabPage>().Select(page => (ClientPluginBase)page.Tag).ToArray();
				form.Show();
				tabs.SelectedIndex = 2;
				form.DesktopBounds = bounds;
				// DoEvents lets the tab switch and the new bounds be processed before Close.
				Application.DoEvents();
				form.Close();
				// SaveSettings is non-public and is invoked by reflection with the closed form.
				typeof(Startup).GetMethod("SaveSettings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { form });
			}
			Assert.True(plugins.All(plugin => plugin.IsDisposed));

			// The settings are blanked in memory before Load, so the values the next start shows
			// can only come from what SaveSettings stored.
			ApplicationSettings.DesktopBounds = Rectangle.Empty;
			ApplicationSettings.SelectedPluginName = "";
			Assert.True(ApplicationSettings.Load());

			using (FrameworkForm form = StartBehindTheLicence())
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal("myLoads", Tabs(form).SelectedTab.Text);
				Assert.Equal(bounds, form.DesktopBounds);
				// A tab with a menu keeps the window's bounds, and the tabs fit below the menu bar.
				Tabs(form).SelectedIndex = 0;
				Assert.Equal(bounds, form.DesktopBounds);
				// The tab control fills the client area, which lies below the menu bar.
				Assert.Equal(form.ClientRectangle, Tabs(form).Bounds);
			}
		}

		[Fact]
		public void TheErrorDialogShowsTheCallersMessageAndTheExceptionUnderMoreDetails()
		{
			string message = null, details = null;
			using (Dialogs dialogs = new Dialogs(DialogResult.OK))
			{
				dialogs.On("ExceptionDialog", form =>
				{
					message = TestSupport.Get<Label>(form, "messageLabel").Text;
					TestSupport.Get<Button>(form, "detailsButton").PerformClick();
					details = TestSupport.Get<TextBox>(form, "detailsTextBox").Text;
					// Setting DialogResult closes the modal dialog, so HandleException can return.
					form.DialogResult = DialogResult.OK;
				});
				ExceptionDialog.HandleException("pelriTro", new UnauthorizedAccessException("Access to pelriTroSettings.xml is denied."), "pelriTro has no access to a file.");
				Assert.Empty(dialogs.Errors);
			}
			Assert.Equal("pelriTro has no access to a file.", message);
			Assert.Contains("Access to pelriTroSettings.xml is denied.", details);
		}

		[Fact]
		public void TheStartEndsAtTheLicenceCheckWithoutOpeningTheMainWindow()
		{
			// The program as a user starts it, from its own output folder (Debug/net48 like this one).
			string framework = Path.GetFileName(TestDirectory);
			// For a test folder ending in Debug/net48 this gives framework "net48" and
			// configuration "Debug"; the four ".." steps climb from the test output folder to the
			// folder holding the program's project.
			string configuration = Path.GetFileName(Path.GetDirectoryName(TestDirectory));
			string exe = Path.GetFullPath(Path.Combine(TestDirectory, "..", "..", "..", "..", "001_lornelixpelriTro", "bin", configuration, framework, "pelriTro.exe"));

			// The exe path is quoted in case it holds spaces, and the working directory is the
			// exe's own folder, as when a user starts it.
			using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(exe) }))
			{
				// 120000 ms is two minutes; a start still running then is killed and the assertion
				// below fails.
				bool exited = process.WaitForExit(120000);
				if (!exited)
					process.Kill();
				Assert.True(exited, "the start waited instead of ending at the licence check");

				string logDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LorneLix", "pelriTro", "Logs");
				// With CompressLogFiles the closed session log is gzipped.
				string logFile = Directory.GetFiles(logDirectory, "pelriTro_*_" + process.Id + ".log*").Single();
				string log;
				using (Stream file = File.OpenRead(logFile))
				using (StreamReader reader = new StreamReader(logFile.EndsWith(".gz") ? new GZipStream(file, CompressionMode.Decompress) : file))
					log = reader.ReadToEnd();
				Assert.Contains("Licence was not started. Exiting application.", log);
				// The log must hold no "Application.Run" entry, so the start ended before that
				// point.
				Assert.DoesNotContain("Application.Run", log);
				// Exit code 0: ending at the licence check counts as a normal exit.
				Assert.Equal(0, process.ExitCode);
			}
		}
	}
}
