namespace lornelix.Plugins.Display
{
    using System;
    using System.Windows.Forms;

    using lornelix.Plugins;
    using System.Resources;
    using LorneLix.Licence;
    using Serilog;

    /// <summary>
    /// Plugin for displaying live dynamic displays.
    /// </summary>
    public class DisplayPlugin : ClientPluginBase
    {
        #region Private constants
        // IMPORTANT
        // The constant strings are used when loading and saving configuration options.
        // They should not be changed for subsequent version releases of the plugin
        // otherwise configuration load and save problems will occur.

        private const string MENU_ITEM_OPTIONS_ROOT = "Display";

        // Below the name, description and sort order can be changed as these are not
        // read or written to programmaticaly by Primary Display.
        private const string DisplayPluginName = "Display";
        private const string DisplayPluginDescription = "Display plugin";
        private const string DisplayPluginSortKey = "A";
        #endregion

        private DisplayPlugin_Interface _Interface;
        private Menu _Menu;
        public static Func<ILicence> Licence { get; set; }
        #region Construction/Destruction

        public DisplayPlugin()
        {
        }

        #endregion


        #region Plugin Properties
        public override string Name
        {
            get
            {
                CheckDisposed();
                return DisplayPluginName;
            }
        }

        public override string Description
        {
            get
            {
                CheckDisposed();
                return DisplayPluginDescription;
            }
        }

        public override string SortKey
        {
            get
            {
                CheckDisposed();
                return DisplayPluginSortKey;
            }
        }

        /// <summary>
        /// Created lazily without a configuration; whichever of this and GetInterface runs first
        /// decides the config, and the later call returns the same instance.
        /// </summary>
        public override UserControl Interface
        {
            get
            {
                CheckDisposed();
                if (_Interface == null)
                {
                    _Interface = new DisplayPlugin_Interface(null);
                }
                return (_Interface);
            }
        }

        /// <summary>
        /// The config is used only when no interface exists yet; otherwise it is ignored.
        /// </summary>
        public DisplayPlugin_Interface GetInterface(DisplayPluginConfig config)
        {
            CheckDisposed();
            if (_Interface == null)
            {
                _Interface = new DisplayPlugin_Interface(config);
            }
            return (_Interface);
        }

        public override Menu Menu
        {
            get
            {
                CheckDisposed();
                if (_Menu == null)
                {
                    // Built once and cached so the host always receives the same menu instance.
                    _Menu = new MainMenu();

                    // Add a single root menu item, to which will be added all the options menu items
                    MenuItem option_menu = new MenuItem(MENU_ITEM_OPTIONS_ROOT);
                    _Menu.MenuItems.Add(option_menu);
                    option_menu.MenuItems.Add(new MenuItem("Options...", new EventHandler(this.Options_Click)));
                }
 
                return (_Menu);
            }
        }

        private void Options_Click(object sender, EventArgs e)
        {
            ((DisplayPlugin_Interface)Interface).ShowOptions();
        }
        #endregion


        #region Other Methods
       /// <summary>
       /// Assumes the interface was already created through Interface or GetInterface.
       /// </summary>
       public override void Lock()
     {
         _Interface.LockDisplay(true);
     }

        public override void Unlock()
        {
            _Interface.LockDisplay(false);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the interface only if it was ever created, then lets the base release its own
        /// resources.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            if (_Interface!=null)
               _Interface.Dispose();
              base.DisposeManagedResources();
        }

        protected override void DisposeUnmanagedResources()
        {
            base.DisposeUnmanagedResources();
        }
        #endregion
    }
}
