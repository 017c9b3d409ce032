/*
 * Supplies the host with this plugin's fixed name, description and sort key, and builds its page
 * control and an empty main menu on first request, caching both. Lock and Unlock switch the page's
 * display off and on through the Interface property, so either call creates the page if needed.
 * Each property getter checks for disposal first. Disposal releases the page, if one was built,
 * before the base cleanup.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace lornelix.Plugins.MarketNotices
{
    public class MarketNoticesPlugin : ClientPluginBase
    {
        private const string MarketNoticesPluginName = "AEMO Market Notices";
        private const string MarketNoticesPluginDescription = "AEMO Market Notices Plugin";
        private const string MarketNoticesPluginSortKey = "x";
        private MarketNoticesPlugin_Interface _Interface;
        private Menu _Menu;

        public MarketNoticesPlugin()
            : base()
        {
         }

        public override string Name { get { base.CheckDisposed(); return MarketNoticesPluginName; } }
        public override string Description { get { base.CheckDisposed(); return MarketNoticesPluginDescription; } }
        public override string SortKey { get { base.CheckDisposed(); return MarketNoticesPluginSortKey; } }

        public override void Lock()
        {
            // Goes through Interface, so a lock before the page is first read creates it.
            ((MarketNoticesPlugin_Interface)Interface).EnableDisplay(false);
        }

        public override void Unlock()
        {
            ((MarketNoticesPlugin_Interface)Interface).EnableDisplay(true);
        }

        public override UserControl Interface
        {
            get
            {
                base.CheckDisposed();
                // Built once and cached, so later reads, including those from Lock and Unlock,
                // return the same page.
                if (_Interface == null)
                {
                    _Interface = new MarketNoticesPlugin_Interface();
                    // Set before the page is returned, so callers never get a page without its
                    // parent plugin.
                    _Interface.ParentPlugin = this;
                }
                return _Interface;
            }
        }

        public override Menu Menu
        {
            get
            {
                base.CheckDisposed();

                if (_Menu == null)
                {
                    // The menu starts empty and is cached like the page.
                    _Menu = new MainMenu();
                }
                return _Menu;
            }
        }

        protected override void DisposeManagedResources()
        {
            // The page is disposed only if it was ever created.
            if (_Interface != null) { _Interface.Dispose(); }
            base.DisposeManagedResources();
        }

        protected override void DisposeUnmanagedResources()
        {
            base.DisposeUnmanagedResources();
        }
    }
}
