/*
 * Exposes one shared RegionMapping, created once by the static constructor and filled from an XML
 * file beside the application's executable when that file exists.
 */
using System.Windows.Forms;
using System.IO;

using Serilog;
namespace lornelix.Plugins.Analysis
{
    public class RegionMappingAccess
    {
        public static RegionMapping Data;
        static string rmConfig = "RegionMappingConfig.xml";
        static string confPath;

        static RegionMappingAccess()
        {
            Data = new RegionMapping();
            confPath = Path.Combine(Application.StartupPath, rmConfig);
            // A missing file is not an error, and Data then stays a new, unloaded instance.
            if (File.Exists(confPath))
            {
                Data.ReadXml(confPath);
            }
        }

    }
}
