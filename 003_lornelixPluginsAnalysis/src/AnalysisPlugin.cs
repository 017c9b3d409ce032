/*
 * Connects the analysis user interface to the host as a ClientPluginBase. The constructor loads
 * the saved analysis settings and subscribes to the static DataAccessManager events, and the
 * Interface and Menu properties build their controls on first read. Status and connection-string
 * changes go through the handlers into ToggleEnabled calls. For the AEMO source these enable or
 * disable the whole AnalysisInterface, and for the settings-database source only the curtailment
 * sheet. On disposal the plugin unsubscribes, stores the selected tab caption in AnalysisSettings,
 * saves the settings and disposes the interface.
 */
using System;
using System.Windows.Forms;
using lornelix.Plugins.Analysis;
using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.Analysis
{
	public class AnalysisPlugin : ClientPluginBase
	{
        #region Declarations

        #region Variables
        /// <summary>
        /// Unique name/id of the plugin
        /// </summary>
        private const string AnalysisPluginName = "Analysis";
        /// <summary>
        /// Description of the plugin
        /// </summary>
        private const string AnalysisPluginDescription = "Analysis for pelriTro";
        /// <summary>
        /// Sort key
        /// </summary>
        private const string AnalysisPluginSortKey = "B";

        /// <summary>
        /// Created by the first read of Interface. The constructor's availability refresh reads
        /// Interface when either data source is registered, so the control may already exist once
        /// construction ends.
        /// </summary>
        private AnalysisInterface _Interface = null;
        private Menu _Menu = null;
        #endregion
        #region Constants
				//Data sources
				private const string AEMOID = @"AEMO Database Connection";
				/// <summary>
				/// These IDs are looked up as DataSources keys and compared with DataSource.ID in
				/// the change handler.
				/// </summary>
				private const string LOADPROFILESID = @"pelriTro Settings Database Connection";

				//Sheets
				private const string CURTAILMENTTAB = @"Curtailment Summary";

				#endregion
				#endregion

				#region Constructors
				public AnalysisPlugin()
		{
			// Load must run first because the AnalysisInterface constructor reads
			// SelectedAnalyserName from the loaded state. Load does work only on its first call.
			AnalysisSettings.Load();
			ConnectGUIToDatabaseSettings();
		}
		#endregion
		#region Implemented Abstract Methods
		public override string Name
		{
			get
			{
				CheckDisposed();
				return AnalysisPluginName;
			}
		}

		public override string Description
		{
			get
			{
				CheckDisposed();
				return AnalysisPluginDescription;
			}
		}

		public override string SortKey
		{
			get
			{
				CheckDisposed();
				return AnalysisPluginSortKey;
			}
		}

		public override UserControl Interface
		{
			get
			{
				CheckDisposed();

				if (_Interface == null)
				{
					_Interface = new AnalysisInterface();
				}

				return _Interface;
			}
		}


		public override Menu Menu
		{
			get
			{
				CheckDisposed();

				if (_Menu == null)
				{
					// create menu
					_Menu = new MainMenu();


				}

				return _Menu;
			}
		}

		public override void Lock()
		{
			// Uses the field rather than the Interface property, so Interface must have been read
			// at least once before Lock or Unlock is called.
			_Interface.LockDisplay(true);
		}

		public override void Unlock()
		{
			_Interface.LockDisplay(false);
		}


		protected override void DisposeManagedResources()
		{
			// The data-access events are static: a disposed plugin must stop listening to them.
			DataAccessManager.ActiveConnectionStringChanged -= DataAccessManager_ActiveConnectionStringChanged;
			DataAccessManager.DataSourceStatusChanged -= DataAccessManager_DataSourceStatusChanged;

			// Save settings
			AnalysisInterface ai = (AnalysisInterface) Interface;
			// Reading Interface creates the control if it does not exist yet. The tab caption
			// stored here is later matched against analyser names by SelectAnalyser.
			AnalysisSettings.SelectedAnalyserName = ai.CurrentTab.Text;
			// Settings are written only here, because the SelectedAnalyserName setter does not
			// save.
			AnalysisSettings.Save();

			// Dispose of the interface
			if (_Interface != null)
				_Interface.Dispose();

			base.DisposeManagedResources();
		}

		protected override void DisposeUnmanagedResources()
		{
			base.DisposeUnmanagedResources();
		}
		#endregion
        #region GUI Event Handlers
        private void wItem_Click(object sender, EventArgs e)
        {
        }

        private void sItem_Click(object sender, EventArgs e)
        {
        }
        #endregion // GUI Event Handlers

        private void ConnectGUIToDatabaseSettings()
				{
					DataAccessManager.ActiveConnectionStringChanged += DataAccessManager_ActiveConnectionStringChanged;
					DataAccessManager.DataSourceStatusChanged += DataAccessManager_DataSourceStatusChanged;
					// Applies the current status once at start-up, because the events report only
					// later changes.
					forceGUIAvailabilityRefresh();
				}

				private void forceGUIAvailabilityRefresh()
				{
					//AEMO Data Sources
					if (DataAccessManager.DataSources.TryGetValue(AEMOID, out DataSource analysisDataSource))
					{
						// A status other than Disconnected, Connected or NotTested leaves the
						// enabled state as it was.
						if (analysisDataSource.Status == DataSourceStatus.Disconnected)
						{
							((AnalysisInterface)Interface).ToggleEnabled(false);
						}
						else if (analysisDataSource.Status == DataSourceStatus.Connected || analysisDataSource.Status == DataSourceStatus.NotTested)
						{
							// A null anywhere in the chain leaves defaultString null, which
							// disables the interface. Otherwise the interface is enabled only when
							// the active connection string is not the default one. For example,
							// DefaultConnectionString true gives ToggleEnabled(false).
							bool? defaultString = analysisDataSource?.ActiveDatabaseType?.ActiveConnString?.DefaultConnectionString;
							((AnalysisInterface)Interface).ToggleEnabled(defaultString != null && !defaultString.Value);
						}
					}

					//pelriTro Data Sources
					if (DataAccessManager.DataSources.TryGetValue(LOADPROFILESID, out DataSource loadProfilesDataSource))
					{
						// Affects only the sheet whose analyser Name equals CURTAILMENTTAB. If no
						// analyser has that name, ToggleEnabled does nothing.
						if (loadProfilesDataSource.Status == DataSourceStatus.Disconnected)
						{
							((AnalysisInterface)Interface).ToggleEnabled(CURTAILMENTTAB, false);
						}
						else if (loadProfilesDataSource.Status == DataSourceStatus.Connected || loadProfilesDataSource.Status == DataSourceStatus.NotTested)
						{
							((AnalysisInterface)Interface).ToggleEnabled(CURTAILMENTTAB, true);
						}
					}
				}

				#region GUI Event Handlers
				private void DataAccessManager_DataSourceStatusChanged(object sender, LorneLix.Data.DatabaseAccess.EventArgs.DataSourceStatusChangedEventArgs e)
				{
					// Recomputes both data sources, whichever one changed.
					forceGUIAvailabilityRefresh();
				}

				private void DataAccessManager_ActiveConnectionStringChanged(object sender, LorneLix.Data.DatabaseAccess.EventArgs.ActiveConnectionStringChangedEventArgs e)
				{
					// This handler decides only from whether the new connection string is the
					// default one, and ignores the source's status.
					if (e.DataSource.ID == AEMOID)
					{
						((AnalysisInterface)Interface).ToggleEnabled(!e.ConnectionString.DefaultConnectionString);
					}
					else if (e.DataSource.ID == LOADPROFILESID)
					{
						((AnalysisInterface)Interface).ToggleEnabled(CURTAILMENTTAB, !e.ConnectionString.DefaultConnectionString);
					}
				}
				#endregion //GUI Event Handlers
			}
}
