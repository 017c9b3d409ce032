/*
 * Builds one shared, key-sorted lookup from six AnalysisDataType values to EnumMap objects and
 * exposes it through a getter-only static property. Each EnumMap holds its own type and three
 * label strings.
 */
using System.Collections;

namespace lornelix.Plugins.Analysis
{
    public class AnalysisDataMapper
    {
        /// <summary>
        /// Keyed by AnalysisDataType. SortedList orders enum keys by their underlying numeric
        /// value, so enumeration follows the enum's values and not the insertion order below.
        /// </summary>
        static SortedList enumMapList;

        /// <summary>
        /// Runs once, before the first access to EnumMapList, so callers never see the list
        /// unpopulated.
        /// </summary>
        static AnalysisDataMapper()
        {
            // The capacity of 6 matches the six entries added below. Adding more entries simply
            // grows the list.
            enumMapList = new SortedList(6);

            // Add throws ArgumentException if a key is repeated.
            enumMapList.Add(AnalysisDataType.PRICE,
                new EnumMap(AnalysisDataType.PRICE, "30 minute price", "30 minute prices", "30 minute price"));
            enumMapList.Add(AnalysisDataType.DEMAND,
                new EnumMap(AnalysisDataType.DEMAND, "30 minute demand", "30 minute demand", "30 minute demand"));
            enumMapList.Add(AnalysisDataType.SUPPLY,
                new EnumMap(AnalysisDataType.SUPPLY, "30 minute available generation", "30 minute available generation", "30 minute available generation"));
            enumMapList.Add(AnalysisDataType.PD_PRICE,
                new EnumMap(AnalysisDataType.PD_PRICE, "30 minute pre-dispatch price", "30 minute pre-dispatch prices", "30 minute pre-dispatch price"));
            enumMapList.Add(AnalysisDataType.PD_DEMAND,
                new EnumMap(AnalysisDataType.PD_DEMAND, "30 minute pre-dispatch demand", "30 minute pre-dispatch demand", "30 minute pre-dispatch demand"));
            enumMapList.Add(AnalysisDataType.PD_SUPPLY,
                new EnumMap(AnalysisDataType.PD_SUPPLY, "30 minute pre-dispatch available generation", "30 minute pre-dispatch available generation", "30 minute pre-dispatch available generation"));

        }

        /// <summary>
        /// Returns the single shared instance, not a copy, so a change made by one caller is seen
        /// by every other caller.
        /// </summary>
        public static SortedList EnumMapList
        {
            get { return enumMapList; }
        }
    }

}
