/*
 * Wraps the load profile screen as a client plugin. It reports a fixed name, description and sort
 * key, and creates its user control and an empty main menu only on first request. It enables or
 * disables that control from the state of the data source whose ID is LOADPROFILESID. The
 * constructor subscribes to two static DataAccessManager events and sets the initial state at
 * once; DisposeManagedResources unsubscribes and disposes the control. Each property getter first
 * calls CheckDisposed.
 */
using System;
using System.Windows.Forms;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Data.DatabaseAccess.EventArgs;

namespace lornelix.Plugins.LoadProfiles
{

	public class LoadProfilesPlugin : ClientPluginBase
	{
		#region Constants
		private const string LoadProfilesPluginName = "myLoads";
		private const string LoadProfilesPluginDescription = "Allows users to specify thier load";
		private const string LoadProfilesPluginSortKey = "H";
		#endregion Constants

		#region Data Members
		private LoadProfilesPlugin_Interface _Interface;
		private Menu _Menu;
        /// <summary>
        /// Looked up as a key in DataAccessManager.DataSources and compared with the ID of the data
        /// source in connection-string events.
        /// </summary>
        private const string LOADPROFILESID = "pelriTro Settings Database Connection";
        #endregion Data Members

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public LoadProfilesPlugin()
		{
			// The refresh inside this call can read Interface, so the user control may be created
			// during construction.
			ConnectGUIToDatabaseSettings();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Property for the name 
		/// </summary>
		public override string Name
		{
			get
			{
				CheckDisposed();
				return LoadProfilesPluginName;
			}
		}


		/// <summary>
		/// Property for the description.
		/// </summary>
		public override string Description
		{
			get
			{
				CheckDisposed();
				return LoadProfilesPluginDescription;
			}
		}


		/// <summary>
		/// Property for the sort key. 
		/// </summary>
		public override string SortKey
		{
			get
			{
				CheckDisposed();
				return LoadProfilesPluginSortKey;
			}
		}


		/// <summary>
		/// Property for the visual interface.
		/// </summary>
		public override System.Windows.Forms.UserControl Interface
		{
			get
			{
				CheckDisposed();
				// Created once; later calls return the same control until the plugin is disposed.
				if(_Interface == null)
				{
					_Interface = new LoadProfilesPlugin_Interface();
				}
				return _Interface;
			}
		}


		/// <summary>
		/// Property for the menu. 
		/// </summary>
		public override System.Windows.Forms.Menu Menu
		{
			get
			{
				CheckDisposed();
				if(_Menu == null)
				{
					_Menu = new MainMenu();
				}
				return _Menu;
			}
		}

		#endregion Properties

		#region Methods
		
		public override void Lock()
		{
		}


		/// <summary>
		/// Unlocks the plugin. 
		/// </summary>
		public override void Unlock()
		{
		}

		/// <summary>
		/// Disposes of all the plugin's managed resources in a thread safe manner.
		/// </summary>
		protected override void DisposeManagedResources()
		{
			// The data-access events are static: a disposed plugin must stop listening to them.
			DataAccessManager.ActiveConnectionStringChanged -= new EventHandler<ActiveConnectionStringChangedEventArgs>(DataAccessManager_ActiveConnectionStringChanged);
			DataAccessManager.DataSourceStatusChanged -= new EventHandler<DataSourceStatusChangedEventArgs>(DataAccessManager_DataSourceStatusChanged);
			// Null when Interface was never read, so there is nothing to dispose.
			if(_Interface != null)
			{
				_Interface.Dispose();
			}
			base.DisposeManagedResources ();
		}


		/// <summary>
		/// Disposes of all the plugin's unmanaged resources in a thread safe manner.
		/// </summary>
		protected override void DisposeUnmanagedResources()
		{
			base.DisposeUnmanagedResources ();
		}


		#endregion Methods

		private void ConnectGUIToDatabaseSettings()
		{
			DataAccessManager.ActiveConnectionStringChanged += new EventHandler<ActiveConnectionStringChangedEventArgs>(DataAccessManager_ActiveConnectionStringChanged);
			DataAccessManager.DataSourceStatusChanged += new EventHandler<DataSourceStatusChangedEventArgs>(DataAccessManager_DataSourceStatusChanged);
			forceGUIAvailabilityRefresh();
        }

        private void DataAccessManager_DataSourceStatusChanged(object sender, DataSourceStatusChangedEventArgs e)
        {
            forceGUIAvailabilityRefresh();
        }

        private void forceGUIAvailabilityRefresh()
        {
            DataSource dsDB;
            // When no data source has this ID, or its status is none of the three checked below,
            // Enabled keeps its current value.
            if (DataAccessManager.DataSources.TryGetValue(LOADPROFILESID, out dsDB))
            {
                if (dsDB.Status == DataSourceStatus.NotConnected)
                {
                    Interface.Enabled = false;
                }
                else if ((dsDB.Status == DataSourceStatus.NoValidLogin) || (dsDB.Status == DataSourceStatus.Connected))
                {
                    // Any null link in this chain yields null, which disables the control.
                    // Example: Connected with DefaultConnectionString true gives disabled; false
                    // gives enabled.
                    bool? defaultConnString = dsDB?.ActiveDatabaseType?.ActiveConnString?.DefaultConnectionString;
                    Interface.Enabled = defaultConnString != null && !defaultConnString.Value;
                }
            }
        }

        private void DataAccessManager_ActiveConnectionStringChanged(object sender, ActiveConnectionStringChangedEventArgs e)
        {
            // Events for other data sources are ignored.
            if (e.DataSource.ID == LOADPROFILESID)
            {
                bool? defaultConnString = e?.ConnectionString?.DefaultConnectionString;
                // Same rule as forceGUIAvailabilityRefresh, but decided from the new connection
                // string alone, without checking the data source's status.
                Interface.Enabled = defaultConnString != null && !defaultConnString.Value;
            }
        }

    }
}
