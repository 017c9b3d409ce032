/*
 * Gives static access by name to this assembly's embedded resources: one ResourceManager, made on
 * first use, is shared by every property, and each property reads one string or bitmap from it.
 */
namespace lornelix.Plugins.Display.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The plugin's resources (Resources.resx beside this file), read by name.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on the first read and reused after that.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("lornelix.Plugins.Display.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string FORMAT_ERROR_LOADING_LOCAL_SETTINGS
        {
            // GetString looks the name up for the current UI culture.
            get { return ResourceManager.GetString("FORMAT_ERROR_LOADING_LOCAL_SETTINGS"); }
        }

        internal static Bitmap _default
        {
            // The cast throws InvalidCastException if this name holds something other than a
            // Bitmap.
            get { return (Bitmap)ResourceManager.GetObject("_default"); }
        }

        internal static Bitmap ColourScale
        {
            get { return (Bitmap)ResourceManager.GetObject("ColourScale"); }
        }
    }
}
