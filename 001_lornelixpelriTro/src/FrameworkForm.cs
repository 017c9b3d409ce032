using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using lornelix.Plugins;

namespace lornelix.pelriTro
{
	/// <summary>
	/// The main window and plugin host: one tab per plugin, in plugin order, with the selected
	/// plugin's menu as the window's menu.
	/// </summary>
	public class FrameworkForm : Form
	{
		private static readonly Serilog.ILogger _logger = Serilog.Log.ForContext<FrameworkForm>();

		private TabControl pluginTabControl;
		private MainMenu frameworkMenu;
		private readonly List<IClientPlugin> plugins = new List<IClientPlugin>();

		public FrameworkForm()
		{
			// Size, not ClientSize: under Mono a ClientSize set once is set again with each new menu, over
			// the bounds that Startup gives the window.
			Size = new Size(1024, 700);

			frameworkMenu = new MainMenu();
			Menu = frameworkMenu;

			pluginTabControl = new TabControl();
			pluginTabControl.Dock = DockStyle.Fill;
			Controls.Add(pluginTabControl);
		}

		/// <summary>
		/// Creates the plugins (listed by name), one tab each in plugin order, starts them once all are loaded and
		/// selects the plugin that was selected last time. Called after data access is set up.
		/// </summary>
		public void Initialise()
		{
			Func<IClientPlugin>[] pluginCreators = new Func<IClientPlugin>[]
			{
				() => new lornelix.Plugins.MarketNotices.MarketNoticesPlugin(),
				() => new lornelix.Plugins.Analysis.AnalysisPlugin(),
				() => new lornelix.Plugins.Display.DisplayPlugin(),
				() => new lornelix.Plugins.LoadProfiles.LoadProfilesPlugin(),
			};

			foreach (Func<IClientPlugin> createPlugin in pluginCreators)
			{
				try
				{
					IClientPlugin plugin = createPlugin();
					plugin.ClientPluginError += plugin_ClientPluginError;
					plugins.Add(plugin);
				}
				catch (Exception ex)
				{
					ReportPluginError(null, ex);
				}
			}

			plugins.Sort();

			foreach (IClientPlugin plugin in plugins.ToArray())
			{
				Startup.splashScreenForm.DetailText = plugin.Name;
				try
				{
					UserControl pluginInterface = plugin.Interface;
					TabPage tabPage = new TabPage(plugin.Name);
					tabPage.Tag = plugin;
					pluginTabControl.TabPages.Add(tabPage);
					pluginInterface.Dock = DockStyle.Fill;
					tabPage.Controls.Add(pluginInterface);
				}
				catch (Exception ex)
				{
					ReportPluginError(plugin.Name, ex);
					plugins.Remove(plugin);
					DisposePlugin(plugin);
				}
			}

			foreach (IClientPlugin plugin in plugins)
			{
				plugin.Start();
			}

			foreach (TabPage tabPage in pluginTabControl.TabPages)
			{
				if (((IClientPlugin)tabPage.Tag).Name == ApplicationSettings.SelectedPluginName)
					pluginTabControl.SelectedTab = tabPage;
			}

			MergePluginMenu();
			pluginTabControl.SelectedIndexChanged += pluginTabControl_SelectedIndexChanged;
		}

		private IClientPlugin SelectedPlugin
		{
			get
			{
				TabPage tabPage = pluginTabControl.SelectedTab;
				return tabPage == null ? null : (IClientPlugin)tabPage.Tag;
			}
		}

		/// <summary>
		/// The window's menu holds the selected plugin's menu items only. A new menu is set each
		/// time, so the menu bar is redrawn; the window keeps its bounds, and its client area and
		/// tabs are fitted again below the new menu bar.
		/// </summary>
		private void MergePluginMenu()
		{
			MainMenu menu = new MainMenu();
			IClientPlugin plugin = SelectedPlugin;
			if (plugin != null && plugin.Menu != null)
				menu.MergeMenu(plugin.Menu);
			Menu = menu;
			UpdateBounds();
			PerformLayout();
			frameworkMenu.Dispose();
			frameworkMenu = menu;
		}

		private void pluginTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			IClientPlugin plugin = SelectedPlugin;
			if (plugin != null)
				ApplicationSettings.SelectedPluginName = plugin.Name;
			MergePluginMenu();
		}

		private void plugin_ClientPluginError(object sender, ClientPluginErrorEventArgs e)
		{
			ReportPluginError(((IClientPlugin)sender).Name, e.Error);
		}

		/// <summary>
		/// A plugin's error goes to the log and to the splash screen's detail line.
		/// </summary>
		private void ReportPluginError(string pluginName, Exception error)
		{
			_logger.Error(error, "Plugin {PluginName} reported an error", pluginName);
			Startup.splashScreenForm.DetailText = error.Message;
		}

		/// <summary>
		/// One plugin failing to close does not keep the others open.
		/// </summary>
		private void DisposePlugin(IClientPlugin plugin)
		{
			string pluginName = plugin.Name;
			try
			{
				plugin.Dispose();
			}
			catch (Exception ex)
			{
				_logger.Error(ex, "Plugin {PluginName} failed to close", pluginName);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (IClientPlugin plugin in plugins)
			{
				DisposePlugin(plugin);
			}
			plugins.Clear();
			base.OnFormClosed(e);
		}
	}
}
