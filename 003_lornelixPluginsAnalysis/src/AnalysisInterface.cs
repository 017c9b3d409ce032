using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Serilog;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	///		Main user interface control for the analyser
	/// </summary>
	public class AnalysisInterface : System.Windows.Forms.UserControl
	{
		private readonly ILogger _logger = Serilog.Log.ForContext<AnalysisInterface>();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.TabControl analysisTabControl;
		private System.Windows.Forms.TabPage currentTab;
		/// <summary>
		/// Keys are Analyser instances, so the list orders analysers by their own comparison, and
		/// the tabs are added in that order rather than in assembly type order.
		/// </summary>
		private SortedList analysers = new SortedList();
		private frm_HelpPage _helpPage;
		/// <summary>
		/// This flag tells whether the chart viewer is currently locked because a query is running
		/// </summary>
		private bool Locked = false;

		public AnalysisInterface()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Hooked before any tab exists so that a lock also blocks the first selection made by
			// the user.
			analysisTabControl.Selecting += new TabControlCancelEventHandler(analysisTabControl_Selecting);

			// create new helppage
			_helpPage = new frm_HelpPage();
			_helpPage.FormClosing += new FormClosingEventHandler(_helpPage_FormClosing);

			// select analyser pages
			LoadAnalysers();
			// Analysers must be loaded first because selection looks them up by name. An unknown
			// or empty saved name leaves the default tab selected.
			SelectAnalyser(AnalysisSettings.SelectedAnalyserName);
		}

		/// <summary>
		/// Load up the analysers
		/// </summary>
		private void LoadAnalysers()
		{
			Assembly thisAssembly = Assembly.GetExecutingAssembly();

			// create analysers
			foreach (Type t in thisAssembly.GetTypes())
			{
				// Only public, concrete subclasses of Analyser are instantiated.
				if ((t.IsPublic) && (!t.IsAbstract) && (t.IsClass) && IsAnalyser(t))
				{
					Analyser a = null;
					try
					{
						// Any failure, from construction or from reading acInputForm, is logged
						// and that type is skipped. The remaining analysers still load.
						a = (Analyser)thisAssembly.CreateInstance(t.FullName);
						// An analyser whose input form is not visible gets no tab and is not kept.
						// It can then never be selected or toggled by name.
						if (a.acInputForm.Visible)
						{
							TabPage tp = new TabPage(a.Name);
							analysers.Add(a, tp);

							// add analyser sheet
							usrc_AnalyserBase analyserSheet = new usrc_AnalyserBase(
								this, t.FullName);
							tp.Controls.Add(analyserSheet);
							analyserSheet.Dock = DockStyle.Fill;
						}
					}
					catch (Exception e)
					{
                        _logger.Error(e, "Can't load Analyser {Analyser}", t.FullName);
                    }
				}
			}

			// add pages to tab control
			foreach (TabPage tp in analysers.Values)
			{
				// Every analyser tab is added before any settings tab, so all settings tabs follow
				// the analyser tabs.
				analysisTabControl.TabPages.Add(tp);
			}

			// add settings tabs if necessary
			foreach (Analyser a in analysers.Keys)
			{
				if (a.SettingsControl != null)
				{
					// add settings tab if necessary
					TabPage tp = new TabPage(a.Name);
					tp.Controls.Add(a.SettingsControl);
					analysisTabControl.TabPages.Add(tp);
				}
			}
		}

		/// <summary>
		/// Is the passed type an analyser
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		private bool IsAnalyser(Type t)
		{
			return t.IsSubclassOf(typeof(Analyser));
		}

		/// <summary>
		/// Select the analyser tab with the given name
		/// </summary>
		/// <param name="analyser"></param>
		private void SelectAnalyser(string analyser)
		{
			// The first analyser with a matching name wins. A name with no match changes nothing.
			foreach (Analyser a in analysers.Keys)
			{
				if (a.Name == analyser)
				{
					SelectAnalyser(a);
					return;
				}
			}
		}

		private void SelectAnalyser(Analyser analyser)
		{
			// A null key makes SortedList throw here. LoadQuery relies on its catch to report a
			// query type that has no matching analyser.
			TabPage tp = (TabPage)analysers[analyser];
			analysisTabControl.SelectedTab = tp;
		}


		/// <summary>
		/// Only the direct children of the page change state. The tab itself stays selectable.
		/// </summary>
		public void ToggleEnabled(Analyser analyser, bool enabled)
		{
			// find associated tab page
			TabPage tp = (TabPage)analysers[analyser];
			// change state of all controls
			foreach (Control c in tp.Controls)
			{
				c.Enabled = enabled;
			}
		}

        /// <summary>
        /// Impacts the analyser sheet that contains the control with the AnalysisName. Not the Interface control.
        /// </summary>
        /// <param name="analysisName"></param>
		/// <param name="enabled"></param>
        public void ToggleEnabled(string analysisName, bool enabled)
        {
	        foreach (Analyser a in analysers.Keys)
	        {
		        if (a.Name == analysisName)
		        {
			        // find associated tab page
			        ToggleEnabled(a, enabled);
			        return;
		        }
	        }
        }

        /// <summary>
        /// Toggle the whole Interface control enabled or disabled.
        /// </summary>
        /// <param name="enabled"></param>
        public void ToggleEnabled(bool enabled)
		{
			Enabled = enabled;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// dispose of helppage object
				_helpPage.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.analysisTabControl = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// analysisTabControl
			// 
			this.analysisTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.analysisTabControl.Location = new System.Drawing.Point(0, 0);
			this.analysisTabControl.Name = "analysisTabControl";
			this.analysisTabControl.SelectedIndex = 0;
			this.analysisTabControl.Size = new System.Drawing.Size(840, 648);
			this.analysisTabControl.TabIndex = 3;
			// 
			// AnalysisInterface
			// 
			this.Controls.Add(this.analysisTabControl);
			this.Name = "AnalysisInterface";
			this.Size = new System.Drawing.Size(840, 648);
			this.ResumeLayout(false);

		}
		#endregion

		#region Display Locking Methods
		/// <summary>
		/// While locked, the Selecting handler cancels tab switches. The sheet whose buttons were
		/// disabled is therefore still current when the display is unlocked and its buttons are
		/// re-enabled.
		/// </summary>
		public void LockDisplay(bool locked)
		{
			if (locked)
			{
				Locked = true;
				EnableButtonControls(false);
			}
			else
			{
				Locked = false;
				EnableButtonControls(true);
			}
		}

		private void EnableButtonControls(bool enable)
		{
			try
			{
				// Assumes the first control on the selected page is a usrc_AnalyserBase. On a
				// settings tab the cast fails, and the error is logged and shown to the user.
				TabPage tp = analysisTabControl.TabPages[analysisTabControl.SelectedIndex];
				usrc_AnalyserBase analyserPage = (usrc_AnalyserBase) tp.Controls[0];
				analyserPage.EnableDisplayButtons(enable);
			}
			catch (Exception e)
			{
                _logger.Error(e, "Error");
                MessageBox.Show(e.Message + e.StackTrace);
			}

		}
		#endregion Display Locking Methods


		#region Help Page methods
		/// <summary>
		/// show the help page
		/// </summary>
		/// <param name="helpMessage"></param>
		public void ShowHelp(UserControl helpMessage)
		{
			// One help form is reused for every call. Its content is replaced each time.
			_helpPage.LoadHelpControl(helpMessage);
			_helpPage.Visible = true;
			_helpPage.Focus();
		}
		#endregion

		/// <summary>
		/// current tab that we are displaying
		/// </summary>
		public TabPage CurrentTab
		{
			get
			{
				return analysisTabControl.SelectedTab;
			}
			set
			{
				analysisTabControl.SelectedTab = value;
			}
		}

		#region Query Loading/Saving Methods
		/// <summary>
		/// Load a query from a file
		/// </summary>
		public void LoadQuery()
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "pelriTro query files (*.dsd)|*.dsd|All files (*.*)|*.*";

			if (ofd.ShowDialog(this) == DialogResult.OK)
			{
				QueryList queries = null;
				SoapFormatter f = new SoapFormatter();
				// Simple assembly style leaves version details out of type names, so saved files
				// stay readable by later builds of this assembly.
				f.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				f.Binder = new QueryFileBinder();

				Analyser chartAnalyser = null;

				try
				{
					using (Stream s = File.Open(ofd.FileName, FileMode.Open))
					{
						queries = (QueryList)f.Deserialize(s);
					}

					// select the analyser page corresponding to the chart page
					foreach (Analyser a in analysers.Keys)
					{
						// The saved QueryType is matched against analyser names, and the first
						// match is used.
						if (a.Name == queries.QueryType)
						{
							chartAnalyser = a;
							break;
						}
					}
					SelectAnalyser(chartAnalyser);

					// Recreate the new chart page using the saved query
					AnalyserSheet chartSheet = (AnalyserSheet)CurrentTab.Controls[0];
					chartSheet.CreateNewChartTab(true, queries);
				}
				catch (Exception e)
				{
					// Any failure while reading, matching or rebuilding is reported here instead
					// of being thrown to the caller.
					MessageBox.Show(this, "Could not load chart. " + e.Message);
				}
			}
		}

		/// <summary>
		/// Save a query to a file
		/// </summary>
		/// <param name="defaultName"></param>
		/// <param name="queries"></param>
		public void SaveQuery(string defaultName, QueryList queries)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.FileName = defaultName;
			sfd.Filter = "pelriTro query files (*.dsd)|*.dsd|All files (*.*)|*.*";

			if (sfd.ShowDialog(this) == DialogResult.OK)
			{
				SoapFormatter f = new SoapFormatter();
				f.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

				try
				{
					// FileMode.Create truncates an existing file.
					using (Stream s = File.Open(sfd.FileName, FileMode.Create))
					{
						f.Serialize(s, queries);
					} // auto close

				}
				catch (Exception e)
				{
					MessageBox.Show(this, "Could not save query. " + e.Message);
				}
			}
		}
		#endregion		
		                
		#region GUI Events
		private void _helpPage_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing is turned into hiding so the single help form survives for reuse. Dispose
			// releases it.
			e.Cancel = true;
			_helpPage.Visible = false;
		}

		private void analysisTabControl_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
			if (Locked)
				e.Cancel = true;
		}

		private void analysisTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.currentTab = analysisTabControl.TabPages[analysisTabControl.SelectedIndex];
		}

		#endregion GUI Events

	}
}
