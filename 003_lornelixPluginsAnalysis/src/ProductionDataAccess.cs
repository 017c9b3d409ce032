/*
 * Keeps one process-wide ProductionData dataset, loaded when the type is first used from an XML
 * file in the user's roaming application data folder, if that file exists. CommitChanges deletes
 * rows flagged with errors, accepts changes and writes back to the same file. RejectChanges
 * discards unsaved edits.
 */
using System.Linq;
using System.IO;
using System.Data;
using System.Windows.Forms;
using LorneLix;
using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.Analysis;
public class ProductionDataAccess
{
    public static ProductionData Data;
    private static string prodConfig = "productiondata.config.xml";
    private static string confPath;

    static ProductionDataAccess()
    {
        Data = new ProductionData();
        confPath = Path.Combine(AssemblyHelpers.GetUserRoamingApplicationDataDirectory(), prodConfig);
        if (File.Exists(confPath))
        {
            Data.ReadXml(confPath);
            // Marks the loaded rows unchanged, so a later RejectChanges keeps them instead of
            // removing them as newly added rows.
            Data.AcceptChanges();
        }
    }

    public static void CommitChanges()
    {
        bool emptyRowsRemoved = false;
        foreach (ProductionData.WidgetRow r in Data.Widget.Select())
            if (r.HasErrors)
            {
                r.Delete();
                emptyRowsRemoved = true;
            }
        Data.AcceptChanges();
        // Creates the folder so that the first save works before the file exists.
        Directory.CreateDirectory(Path.GetDirectoryName(confPath));
        Data.WriteXml(confPath);
        if (emptyRowsRemoved) MessageBox.Show("There were empty rows in the Production Units table. These have been removed.");
    }

    public static void RejectChanges()
    {
        Data.RejectChanges();
        Data.AcceptChanges();
    }
}
