/*
 * Runs the desktop application's launch and shutdown sequence. Main sets up logging, can refuse to
 * start a second copy of the same executable, moves old data files into place and loads the saved
 * window settings before building the main form. With a splash screen showing, it tests HTTP
 * connectivity, starts the licence runner, and initialises data access, application data and the
 * main form. Application.Run then blocks until the main form closes, after which settings are
 * saved while the licence runner is still in scope. The main-form event handlers record the window
 * bounds, and the next launch restores them clamped to the screen.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using System.Collections.Specialized;
using LorneLix.Licence;
using lornelix.Data.DataAccess;
using lornelix.Plugins;

namespace lornelix.pelriTro
{
	[Serializable]
	internal class SettingsState
	{
		/// <summary>
		/// Defaults: system proxy settings on, no custom proxy or auto script, Timeout 30000, empty
		/// bounds and a Normal window state.
		/// </summary>
		internal SettingsState()
		{
			UseSystemSettings = true;
			UseCustomProxy = false;
			UseAutoProxyScript = false;
			AutoProxyScript = string.Empty;
			CustomProxy = null;
			Timeout = 30000;
			DesktopBounds = Rectangle.Empty;
			WindowState = FormWindowState.Normal;
			SelectedPluginName = string.Empty;
			GeneralSettings = new HybridDictionary();
			HttpSettings = string.Empty;
		}

		internal string HttpSettings;
		internal bool UseSystemSettings;
		internal bool UseCustomProxy;
		internal bool UseAutoProxyScript;
		internal string AutoProxyScript;
		internal System.Net.WebProxy CustomProxy;
		internal int Timeout;
		internal Rectangle DesktopBounds;
		internal FormWindowState WindowState;
		internal string SelectedPluginName;
		internal HybridDictionary GeneralSettings;
	}

	public sealed class Startup
	{
		public Startup()
		{
		}

		/// <summary>
		/// Win32 ShowWindow command values; several names share a value, e.g. SW_SHOWNORMAL and
		/// SW_NORMAL are both 1.
		/// </summary>
		private enum ShowWindowConstants : int
		{
			SW_HIDE = 0,
			SW_SHOWNORMAL = 1,
			SW_NORMAL = 1,
			SW_SHOWMINIMIZED = 2,
			SW_SHOWMAXIMIZED = 3,
			SW_MAXIMIZE = 3,
			SW_SHOWNOACTIVATE = 4,
			SW_SHOW = 5,
			SW_MINIMIZE = 6,
			SW_SHOWMINNOACTIVE = 7,
			SW_SHOWNA = 8,
			SW_RESTORE = 9,
			SW_SHOWDEFAULT = 10,
			SW_FORCEMINIMIZE = 11,
			SW_MAX = 11
		}

		/// <summary>
		/// P/Invoke to User32 ShowWindow, which takes a window handle and one of the constants
		/// above cast to int.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "ShowWindow", PreserveSig = true)]
		private static extern int ShowWindow(IntPtr hWnd, int swCommand);

		private static Serilog.ILogger _logger;

		/// <summary>
		/// Hands the same delegate to the display plugin, so both read the licence from one source.
		/// </summary>
		internal static void SetLicenceAccessor(Func<ILicence> licenceAccessor)
		{
			LicenceAccessor = licenceAccessor;
			Plugins.Display.DisplayPlugin.Licence = licenceAccessor;
		}
		static Func<ILicence> LicenceAccessor;

		internal static ILicence Licence
		{
			get
			{
				// The accessor is called on every read, so SetLicenceAccessor must have run first.
				// A null result falls back to the last non-null licence, and until one has been
				// seen the property returns null.
				var licence = LicenceAccessor();
				if (licence != null) _lastValidLicence = licence;
				return _lastValidLicence;
			}
		}

		static ILicence _lastValidLicence;

		internal static FrameworkForm frameworkForm;

		internal static SplashScreen splashScreenForm;

		[STAThread]
		public static void Main(string[] args)
		{
			var logScope = LorneLix.Desktop.Logging.SetupLogging(Application.ProductName, Application.ProductVersion, LorneLix.pelriTro.Properties.Settings.Default.CompressLogFiles);

			_logger = Serilog.Log.ForContext<Startup>();

			try
			{
				_logger.Information("Startup");

				var forceSingleInstanceSetting = System.Configuration.ConfigurationManager.AppSettings["ForceSingleInstance"];
				// A missing setting means true, and "true" matches in any letter case. Any other
				// value turns the single-instance check off.
				var forceSingleInstance = forceSingleInstanceSetting == null || forceSingleInstanceSetting.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "true";

				if (forceSingleInstance)
				{
					// Check if another instance is already running
					_logger.Information("Checking for already running Instance.");
					if (IsRunningInstance())
					{
						_logger.Information("Another running instance found; process {ProcessId} will exit", System.Diagnostics.Process.GetCurrentProcess().Id);
						// Returning here still runs the finally block, so the log scope is
						// disposed.
						return;
					}
				}


				_logger.Information("Initialising");

				// Migrate old settings if required before saving
				Migrate();

				Application.EnableVisualStyles();
				// Why are we doing this?:
				Application.DoEvents();

				_logger.Verbose("Loading Settings");
				// The result is ignored; a failed load leaves the defaults in place.
				LoadSettings();

				_logger.Verbose("Loading FrameworkForm");
				// Built before the splash screen so saved bounds apply; it also owns the proxy
				// settings dialog below.
				frameworkForm = LoadFrameworkForm();

				_logger.Verbose("Loading splashScreenForm");
				// Keep a ref to the splash screen
				splashScreenForm = new SplashScreen();

				_logger.Verbose("Showing splashScreenForm");
				// Show the Splash Screen
				splashScreenForm.Show();

				// Initilise Http
				splashScreenForm.InformationText = "Loading Http settings";
				InitHttpEngine(frameworkForm);

				// Initlise Licence

				splashScreenForm.InformationText = "Initialising Licence";

				_logger.Verbose("Starting Licence");

				// The using block keeps the runner alive through Application.Run and SaveSettings,
				// and disposes it on every exit path, including the early return.
				using (var licence = new LorneLix.Licence.WinForms.LicenceRunner(splashScreenForm))
				{
					if (!LorneLix.Licence.WinForms.LicenceRunner.Running)
					{
						// licence is invalid, exit
						_logger.Warning("Licence was not started. Exiting application.");
						return;
					}

					LorneLix.Desktop.Logging.SessionLogger.AddLogFileHeader("Licenced Product", licence.LicenceManager.Licence.Product);

					// The null-conditionals make the accessor yield null instead of throwing once
					// the manager or licence is gone; the Licence getter then falls back to its
					// cached value.
					SetLicenceAccessor(() => { return licence?.LicenceManager?.Licence; });

					// Depends on the accessor set on the previous line.
					Thread.CurrentThread.Name = Startup.Licence.ProgramName + " " + Startup.Licence.ProgramVersion + " Main Thread";

					// Initlise Data Storage
					splashScreenForm.InformationText = "Initialising Data Access";

					DataAccessInitialisation.Init(frameworkForm, Startup.Licence);

					_logger.Verbose("pelriTroData.LoadSettings");

					AppData.LoadSettings(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), splashScreenForm, Startup.Licence);

					// Initialise Plugins
					splashScreenForm.InformationText = "Initialising Plugins";

					_logger.Verbose("Startup.frameworkForm.Initialise()");

					frameworkForm.Initialise();
					splashScreenForm.InformationText = "";
					splashScreenForm.DetailText = "";

					_logger.Verbose("Hiding splashScreenForm");
					// Hide the Splash Screen
					splashScreenForm.Hide();

					// Once the splash screen is hidden, the licence runner's owner moves to the
					// main form.
					licence.Owner = frameworkForm;

					_logger.Information("Application.Run(Startup.frameworkForm)");

					// Run our Application base form here until closed
					Application.Run(frameworkForm);

					_logger.Verbose("Finished Running Application");

					_logger.Verbose("Showing splashScreenForm");
					// Restore the Splash Screen
					splashScreenForm.Show();

					// Save our Form States
					splashScreenForm.InformationText = "Saving Application Settings";

					_logger.Verbose("Startup.SaveSettings");

					// Runs before the runner is disposed at the end of the using block.
					SaveSettings(frameworkForm);

					// Dispose of Licence/HttpEngine etc
					splashScreenForm.InformationText = "Shutting Down Data Access";

					splashScreenForm.InformationText = "Stopping Licence";

					_logger.Verbose("Stopping Licence");
				}
			}
			catch (UnauthorizedAccessException uae)
			{
				var message = "pelriTro does not have sufficient permissions to access a file that it needs.\n\nThis problem may be caused by some of pelriTro's configuration folders or files being marked as read only. In this case you can access the location of these files by clicking on \"More Details...\"";
				_logger.Error(uae, "Exception");
				ExceptionDialog.HandleException(Application.ProductName, uae, message);
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Exception");
				ExceptionDialog.HandleException(Application.ProductName, ex);
			}
			finally
			{
				_logger.Information("pelriTro Finished");
				if (logScope != null)
				{
					logScope.Dispose();
				}
			}
		}

		private static void Migrate()
		{
			// Migration runs only while this old config file exists. Deleting it at the end stops
			// the step from repeating.
			var oldFile = Path.Combine(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), "BELRAVELMessaging_CLIENT.config.xml");
			if (File.Exists(oldFile))
			{

				_logger.Information("Migrating old settings");

				// migrate files
				var files = new[] { "pelriTroData.xml", "proxy.xml" };
				foreach (var file in files)
				{
					// Looks in a "Common" folder beside the data directory, e.g. data directory
					// ...\A gives ...\Common\proxy.xml.
					var originalFile = Path.Combine(Directory.GetParent(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory()).FullName, "Common", file);
					var newFile = Path.Combine(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), file);
					try
					{
						// An existing file at the new location is never overwritten. A failed move
						// is logged and the loop continues.
						if (!File.Exists(newFile) && File.Exists(originalFile))
						{
							_logger.Information("Migrating old file {OriginalFile} to {NewFile}", originalFile, newFile);
							File.Move(originalFile, newFile);
						}
					}
					catch (Exception ex)
					{
						_logger.Warning(ex, "Failed to rename file from {OriginalFile} to {NewFile}", originalFile, newFile);
					}
				}

				// delete files
				var filesToDelete = new[] { "BELRAVELMessaging_CLIENT.config.xml" };
				foreach (var file in filesToDelete)
				{

					var originalFile = Path.Combine(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), file);
					try
					{
						if (File.Exists(originalFile))
						{
							File.Delete(originalFile);
						}
					}
					catch (Exception ex)
					{
						_logger.Warning(ex, "Failed to delete {File}", originalFile);
					}
				}
			}
		}

		static bool IsRunningInstance()
		{
			try
			{
				var current = System.Diagnostics.Process.GetCurrentProcess();
				var processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);

				//Loop through the running processes in with the same name 
				return processes.Any(process => process.Id != current.Id && process.MainModule.FileName == current.MainModule.FileName);
			}
			catch (Exception ex)
			{
				_logger.Warning(ex, "Could not check for other running instances");
			}

			return false;
		}

		static bool LoadSettings()
		{
			try
			{
				return ApplicationSettings.Load();
			}
			catch (Exception e)
			{
				_logger.Error(e, "Error during LoadSettings");
				// Reports the error through Trace.Fail and then returns false, so startup
				// continues on default settings.
				System.Diagnostics.Trace.Fail("Reverting to default settings", e.ToString());
				// ignore all problems during Load...
			}
			return false;
		}

		private static void SaveSettings(FrameworkForm frameworkForm)
		{
			// A minimized state is not stored, so the previous saved state is kept and the next
			// launch does not open minimized.
			if (frameworkForm.WindowState != FormWindowState.Minimized)
			{
				ApplicationSettings.WindowState = frameworkForm.WindowState;
			}

			ApplicationSettings.Save();
		}

		private static FrameworkForm LoadFrameworkForm()
		{
			FrameworkForm frameworkForm = new FrameworkForm();
			if (!ApplicationSettings.DesktopBounds.IsEmpty) PositionFrameworkForm(frameworkForm);

			frameworkForm.Text = Application.ProductName;

			frameworkForm.LocationChanged += frameworkForm_LocationChanged;
			frameworkForm.SizeChanged += frameworkForm_SizeChanged;

			return frameworkForm;
		}

		/// <summary>
		/// Three passes keep the form on screen. The first shifts it left and up so the
		/// bottom-right corner fits, the second clamps the top-left to the working area, and the
		/// third shrinks whatever still overflows. Example with working area 0,0,1920,1040 and
		/// X=100, W=2500: Right 2600 gives X=-580, the clamp gives X=0, then Right 2500 shrinks W
		/// to 1920.
		/// </summary>
		private static void PositionFrameworkForm(FrameworkForm frameworkForm)
		{
			frameworkForm.StartPosition = FormStartPosition.Manual;
			frameworkForm.WindowState = ApplicationSettings.WindowState;
			System.Drawing.Rectangle bounds = ApplicationSettings.DesktopBounds;

			Screen screen = Screen.FromPoint(new Point(bounds.Right, bounds.Bottom));
			if (bounds.Right > screen.WorkingArea.Right)
				bounds.X = bounds.X - (bounds.Right - screen.WorkingArea.Right);
			if (bounds.Bottom > screen.WorkingArea.Bottom)
				bounds.Y = bounds.Y - (bounds.Bottom - screen.WorkingArea.Bottom);

			screen = Screen.FromPoint(bounds.Location);
			bounds.X = Math.Max(bounds.X, screen.WorkingArea.X);
			bounds.Y = Math.Max(bounds.Y, screen.WorkingArea.Y);

			screen = Screen.FromPoint(new Point(bounds.Right, bounds.Bottom));
			if (bounds.Right > screen.WorkingArea.Right)
				bounds.Width = bounds.Width - (bounds.Right - screen.WorkingArea.Right);
			if (bounds.Bottom > screen.WorkingArea.Bottom)
				bounds.Height = bounds.Height - (bounds.Bottom - screen.WorkingArea.Bottom);

			frameworkForm.DesktopBounds = bounds;
		}

		static void frameworkForm_LocationChanged(object sender, EventArgs e)
		{
			FrameworkForm frameworkForm = (FrameworkForm)sender;
			// Bounds are recorded only in the Normal state, so maximized or minimized geometry
			// never replaces the restore size.
			if (frameworkForm.WindowState == FormWindowState.Normal)
				ApplicationSettings.DesktopBounds = frameworkForm.DesktopBounds;
		}

		static void frameworkForm_SizeChanged(object sender, EventArgs e)
		{
			FrameworkForm frameworkForm = (FrameworkForm)sender;
			// Same rule as the location handler: only Normal-state bounds are kept.
			if (frameworkForm.WindowState == FormWindowState.Normal)
				ApplicationSettings.DesktopBounds = frameworkForm.DesktopBounds;
		}

		public static string ProxySettingsFile
		{
			get
			{
				return Path.Combine(LorneLix.AssemblyHelpers.GetCommonApplicationDataDirectory(), "proxy.xml");
			}
		}

		private static void InitHttpEngine(System.Windows.Forms.IWin32Window dialogOwner)
		{
			string proxySettingsFile = ProxySettingsFile;

			bool showSettingsDialog = false;

			// A missing file alone does not open the dialog; only a read failure or a failed
			// connectivity test does.
			if (File.Exists(proxySettingsFile))
			{
				try
				{
					string httpSettings = LorneLix.Net.Http.HttpEngine.ReadSettingsFromFile(proxySettingsFile);
					LorneLix.Net.Http.HttpEngine.DeserializeSettings(httpSettings);
				}
				catch (Exception e)
				{
					_logger.Warning(e, "Could not read Http Settings from {File}", proxySettingsFile);
					showSettingsDialog = true;
				}
			}

			// Connectivity is tested against the licence service and configuration service URLs;
			// any returned exception opens the settings dialog.
			LorneLix.Net.Http.HttpEngine.TEST_URLS = new string[] { LicenceManager.LicenceServiceUrl, LorneLix.Configuration.ConfigurationManager.ConfigurationServiceUrl };
			Exception httpEngineException = LorneLix.Net.Http.HttpEngine.TestHttpEngine(LorneLix.Net.Http.HttpEngine.TEST_URLS);
			if (httpEngineException != null)
			{
				showSettingsDialog = true;
			}

			// Settings are written only when the user confirms the dialog. A write failure is only
			// logged.
			if (showSettingsDialog && LorneLix.Net.Http.HttpEngine.ShowSettingsDialog(dialogOwner) == DialogResult.OK)
			{
				try
				{
					LorneLix.Net.Http.HttpEngine.WriteSettingsFile(proxySettingsFile);
				}
				catch (Exception e)
				{
					_logger.Warning(e, "Could not write Http Settings to {File}", proxySettingsFile);
				}
			}
		}
	}

	public enum OptionsSection
	{
		Licence,
		Database
	}
}
