/*
 * Lazily creates one shared RegionPredispatchPriceSensitivitiesMapping on the first read of Data
 * and fills it from an XML file next to the application executable.
 */
using System.IO;
using System.Windows.Forms;

namespace lornelix.Plugins.Analysis
{
public class RegionPredispatchPriceSensitivitiesMappingAccess
{
    private static RegionPredispatchPriceSensitivitiesMapping _Data = null;
    private static string rmConfig = "RegionPredispatchPriceSensitivitiesMappingConfig.xml";
    private static string confPath;

    public static RegionPredispatchPriceSensitivitiesMapping Data
    {
        get
        {
            if (_Data == null)
            {
                _Data = new RegionPredispatchPriceSensitivitiesMapping();
                confPath = Path.Combine( Application.StartupPath, rmConfig); 
                // If the file is absent, the empty mapping is still cached, so later reads never
                // look for the file again.
                if (System.IO.File.Exists(confPath))
                {
                    _Data.ReadXml(confPath);
                }

            }

            return _Data;
        }

    }
}
}
