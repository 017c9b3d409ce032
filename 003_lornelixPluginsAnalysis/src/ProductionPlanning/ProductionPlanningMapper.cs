/*
 * Holds a fixed table that pairs each ProductionPlanningType scenario value with an EnumMap built
 * from that value and its display text. The static constructor fills the table once, before the
 * class is first used, and EnumMapList hands out that one shared SortedList. Callers look up an
 * entry by its ProductionPlanningType key and cast the stored object to EnumMap; the SortedList
 * indexer gives null for a key with no entry. No other state is kept, and nothing here changes the
 * table after it is built.
 */
using System.Collections;

namespace lornelix.Plugins.Analysis.ProductionPlanning
{
    /// <summary>
    /// Summary description for ProductionPlanningMapper.
    /// </summary>
    public class ProductionPlanningMapper
    {
        /// <summary>
        /// Keys are ProductionPlanningType values and values are EnumMap objects. A SortedList
        /// orders its keys through the default comparer, so with enum keys the index order follows
        /// their numeric values, not the order of the Add calls below. A lookup with a key of any
        /// other type, such as a plain int, makes the enum comparison throw ArgumentException.
        /// </summary>
        static private SortedList enumMapList;


        /// <summary>
        /// Runs once per application domain, before the first access to EnumMapList. Any exception
        /// here surfaces as a TypeInitializationException on every later use of the class. A second
        /// Add of a key already present is one such case, since SortedList rejects it with
        /// ArgumentException, so each enum value may appear at most once below.
        /// </summary>
        static ProductionPlanningMapper()
        {
            // The initial capacity of 44 matches the entries added below: PD_PRICE plus PDS1_PRICE
            // to PDS43_PRICE. Adding more entries still works because the list grows itself, but
            // raising this number avoids the extra resize.
            enumMapList = new SortedList(44);
            // Each entry passes its own key as the first EnumMap argument and then the same label
            // three times. Changing a label therefore means editing all three strings. The key
            // given to Add and the one given to EnumMap must also match, or a lookup returns a map
            // that names a different value.
            enumMapList.Add(ProductionPlanningType.PD_PRICE, new EnumMap(ProductionPlanningType.PD_PRICE,"Standard","Standard","Standard"));
            // The scenario entries follow the same pattern as the standard one and differ only in
            // key and label. The number inside each label is plain text and is not checked against
            // the key name.
            enumMapList.Add(ProductionPlanningType.PDS1_PRICE, new EnumMap(ProductionPlanningType.PDS1_PRICE, "Scenario 1 (NSW +100)", "Scenario 1 (NSW +100)", "Scenario 1 (NSW +100)"));
            enumMapList.Add(ProductionPlanningType.PDS2_PRICE, new EnumMap(ProductionPlanningType.PDS2_PRICE, "Scenario 2 (NSW -100)", "Scenario 2 (NSW -100)", "Scenario 2 (NSW -100)"));
            enumMapList.Add(ProductionPlanningType.PDS3_PRICE, new EnumMap(ProductionPlanningType.PDS3_PRICE, "Scenario 3 (NSW +200)", "Scenario 3 (NSW +200)", "Scenario 3 (NSW +200)"));
            enumMapList.Add(ProductionPlanningType.PDS4_PRICE, new EnumMap(ProductionPlanningType.PDS4_PRICE, "Scenario 4 (NSW -200)", "Scenario 4 (NSW -200)", "Scenario 4 (NSW -200)"));
            enumMapList.Add(ProductionPlanningType.PDS5_PRICE, new EnumMap(ProductionPlanningType.PDS5_PRICE, "Scenario 5 (NSW +500)", "Scenario 5 (NSW +500)", "Scenario 5 (NSW +500)"));
            enumMapList.Add(ProductionPlanningType.PDS6_PRICE, new EnumMap(ProductionPlanningType.PDS6_PRICE, "Scenario 6 (NSW -500)", "Scenario 6 (NSW -500)", "Scenario 6 (NSW -500)"));
            enumMapList.Add(ProductionPlanningType.PDS7_PRICE, new EnumMap(ProductionPlanningType.PDS7_PRICE, "Scenario 7 (NSW +1000)", "Scenario 7 (NSW +1000)", "Scenario 7 (NSW +1000)"));
            enumMapList.Add(ProductionPlanningType.PDS8_PRICE, new EnumMap(ProductionPlanningType.PDS8_PRICE, "Scenario 8 (VIC +100)", "Scenario 8 (VIC +100)", "Scenario 8 (VIC +100)"));
            enumMapList.Add(ProductionPlanningType.PDS9_PRICE, new EnumMap(ProductionPlanningType.PDS9_PRICE, "Scenario 9 (VIC -100)", "Scenario 9 (VIC -100)", "Scenario 9 (VIC -100)"));
            enumMapList.Add(ProductionPlanningType.PDS10_PRICE, new EnumMap(ProductionPlanningType.PDS10_PRICE, "Scenario 10 (VIC +200)", "Scenario 10 (VIC +200)", "Scenario 10 (VIC +200)"));
            enumMapList.Add(ProductionPlanningType.PDS11_PRICE, new EnumMap(ProductionPlanningType.PDS11_PRICE, "Scenario 11 (VIC -200)", "Scenario 11 (VIC -200)", "Scenario 11 (VIC -200)"));
            enumMapList.Add(ProductionPlanningType.PDS12_PRICE, new EnumMap(ProductionPlanningType.PDS12_PRICE, "Scenario 12 (VIC +500)", "Scenario 12 (VIC +500)", "Scenario 12 (VIC +500)"));
            enumMapList.Add(ProductionPlanningType.PDS13_PRICE, new EnumMap(ProductionPlanningType.PDS13_PRICE, "Scenario 13 (VIC -500)", "Scenario 13 (VIC -500)", "Scenario 13 (VIC -500)"));
            enumMapList.Add(ProductionPlanningType.PDS14_PRICE, new EnumMap(ProductionPlanningType.PDS14_PRICE, "Scenario 14 (VIC +1000)", "Scenario 14 (VIC +1000)", "Scenario 14 (VIC +1000)"));
            enumMapList.Add(ProductionPlanningType.PDS15_PRICE, new EnumMap(ProductionPlanningType.PDS15_PRICE, "Scenario 15 (SA +50)", "Scenario 15 (SA +50)", "Scenario 15 (SA +50)"));
            enumMapList.Add(ProductionPlanningType.PDS16_PRICE, new EnumMap(ProductionPlanningType.PDS16_PRICE, "Scenario 16 (SA -50)", "Scenario 16 (SA -50)", "Scenario 16 (SA -50)"));
            enumMapList.Add(ProductionPlanningType.PDS17_PRICE, new EnumMap(ProductionPlanningType.PDS17_PRICE, "Scenario 17 (SA +100)", "Scenario 17 (SA +100)", "Scenario 17 (SA +100)"));
            enumMapList.Add(ProductionPlanningType.PDS18_PRICE, new EnumMap(ProductionPlanningType.PDS18_PRICE, "Scenario 18 (SA -100)", "Scenario 18 (SA -100)", "Scenario 18 (SA -100)"));
            enumMapList.Add(ProductionPlanningType.PDS19_PRICE, new EnumMap(ProductionPlanningType.PDS19_PRICE, "Scenario 19 (SA +200)", "Scenario 19 (SA +200)", "Scenario 19 (SA +200)"));
            enumMapList.Add(ProductionPlanningType.PDS20_PRICE, new EnumMap(ProductionPlanningType.PDS20_PRICE, "Scenario 20 (SA -200)", "Scenario 20 (SA -200)", "Scenario 20 (SA -200)"));
            enumMapList.Add(ProductionPlanningType.PDS21_PRICE, new EnumMap(ProductionPlanningType.PDS21_PRICE, "Scenario 21 (SNOWY +150)", "Scenario 21 (SNOWY +150)", "Scenario 21 (SNOWY +150)"));
            enumMapList.Add(ProductionPlanningType.PDS22_PRICE, new EnumMap(ProductionPlanningType.PDS22_PRICE, "Scenario 22 (SNOWY -150)", "Scenario 22 (SNOWY -150)", "Scenario 22 (SNOWY -150)"));
            enumMapList.Add(ProductionPlanningType.PDS23_PRICE, new EnumMap(ProductionPlanningType.PDS23_PRICE, "Scenario 23 (SNOWY +250)", "Scenario 23 (SNOWY +250)", "Scenario 23 (SNOWY +250)"));
            enumMapList.Add(ProductionPlanningType.PDS24_PRICE, new EnumMap(ProductionPlanningType.PDS24_PRICE, "Scenario 24 (SNOWY -250)", "Scenario 24 (SNOWY -250)", "Scenario 24 (SNOWY -250)"));
            // A label may list several adjustments at once; it is stored as one string, and
            // nothing in this class parses it.
            enumMapList.Add(ProductionPlanningType.PDS25_PRICE, new EnumMap(ProductionPlanningType.PDS25_PRICE, "Scenario 25 (NSW +200, QLD +100, SA +50, VIC +100)", "Scenario 25 (NSW +200, QLD +100, SA +50, VIC +100)", "Scenario 25 (NSW +200, QLD +100, SA +50, VIC +100)"));
            enumMapList.Add(ProductionPlanningType.PDS26_PRICE, new EnumMap(ProductionPlanningType.PDS26_PRICE, "Scenario 26 (NSW -200, QLD -100, SA -50, VIC -100)", "Scenario 26 (NSW -200, QLD -100, SA -50, VIC -100)", "Scenario 26 (NSW -200, QLD -100, SA -50, VIC -100)"));
            enumMapList.Add(ProductionPlanningType.PDS27_PRICE, new EnumMap(ProductionPlanningType.PDS27_PRICE, "Scenario 27 (NSW +400, QLD +200, SA +100, VIC +200)", "Scenario 27 (NSW +400, QLD +200, SA +100, VIC +200)", "Scenario 27 (NSW +400, QLD +200, SA +100, VIC +200)"));
            enumMapList.Add(ProductionPlanningType.PDS28_PRICE, new EnumMap(ProductionPlanningType.PDS28_PRICE, "Scenario 28 (NSW -400, QLD -200, SA -100, VIC -200)", "Scenario 28 (NSW -400, QLD -200, SA -100, VIC -200)", "Scenario 28 (NSW -400, QLD -200, SA -100, VIC -200)"));
            enumMapList.Add(ProductionPlanningType.PDS29_PRICE, new EnumMap(ProductionPlanningType.PDS29_PRICE, "Scenario 29 (QLD +100)", "Scenario 29 (QLD +100)", "Scenario 29 (QLD +100)"));
            enumMapList.Add(ProductionPlanningType.PDS30_PRICE, new EnumMap(ProductionPlanningType.PDS30_PRICE, "Scenario 30 (QLD -100)", "Scenario 30 (QLD -100)", "Scenario 30 (QLD -100)"));
            enumMapList.Add(ProductionPlanningType.PDS31_PRICE, new EnumMap(ProductionPlanningType.PDS31_PRICE, "Scenario 31 (QLD +200)", "Scenario 31 (QLD +200)", "Scenario 31 (QLD +200)"));
            enumMapList.Add(ProductionPlanningType.PDS32_PRICE, new EnumMap(ProductionPlanningType.PDS32_PRICE, "Scenario 32 (QLD -200)", "Scenario 32 (QLD -200)", "Scenario 32 (QLD -200)"));
            enumMapList.Add(ProductionPlanningType.PDS33_PRICE, new EnumMap(ProductionPlanningType.PDS33_PRICE, "Scenario 33 (QLD +500)", "Scenario 33 (QLD +500)", "Scenario 33 (QLD +500)"));
            enumMapList.Add(ProductionPlanningType.PDS34_PRICE, new EnumMap(ProductionPlanningType.PDS34_PRICE, "Scenario 34 (QLD -500)", "Scenario 34 (QLD -500)", "Scenario 34 (QLD -500)"));
            enumMapList.Add(ProductionPlanningType.PDS35_PRICE, new EnumMap(ProductionPlanningType.PDS35_PRICE, "Scenario 35 (QLD +1000)", "Scenario 35 (QLD +1000)", "Scenario 35 (QLD +1000)"));
            enumMapList.Add(ProductionPlanningType.PDS36_PRICE, new EnumMap(ProductionPlanningType.PDS36_PRICE, "Scenario 36 (TAS +50)", "Scenario 36 (TAS +50)", "Scenario 36 (TAS +50)"));
            enumMapList.Add(ProductionPlanningType.PDS37_PRICE, new EnumMap(ProductionPlanningType.PDS37_PRICE, "Scenario 37 (TAS -50)", "Scenario 37 (TAS -50)", "Scenario 37 (TAS -50)"));
            enumMapList.Add(ProductionPlanningType.PDS38_PRICE, new EnumMap(ProductionPlanningType.PDS38_PRICE, "Scenario 38 (TAS +100)", "Scenario 38 (TAS +100)", "Scenario 38 (TAS +100)"));
            enumMapList.Add(ProductionPlanningType.PDS39_PRICE, new EnumMap(ProductionPlanningType.PDS39_PRICE, "Scenario 39 (TAS -100)", "Scenario 39 (TAS -100)", "Scenario 39 (TAS -100)"));
            enumMapList.Add(ProductionPlanningType.PDS40_PRICE, new EnumMap(ProductionPlanningType.PDS40_PRICE, "Scenario 40 (TAS +150)", "Scenario 40 (TAS +150)", "Scenario 40 (TAS +150)"));
            enumMapList.Add(ProductionPlanningType.PDS41_PRICE, new EnumMap(ProductionPlanningType.PDS41_PRICE, "Scenario 41 (TAS -150)", "Scenario 41 (TAS -150)", "Scenario 41 (TAS -150)"));
            enumMapList.Add(ProductionPlanningType.PDS42_PRICE, new EnumMap(ProductionPlanningType.PDS42_PRICE, "Scenario 42 (TAS +300)", "Scenario 42 (TAS +300)", "Scenario 42 (TAS +300)"));
            // A new scenario needs its own ProductionPlanningType value and one more line here,
            // with a key not already used above.
            enumMapList.Add(ProductionPlanningType.PDS43_PRICE, new EnumMap(ProductionPlanningType.PDS43_PRICE, "Scenario 43 (SA +500)", "Scenario 43 (SA +500)", "Scenario 43 (SA +500)"));
        }
        /// <summary>
        /// Returns the same list instance on every call, not a copy, so an Add or Remove by one
        /// caller is seen by all others. The property has no setter, so the reference itself cannot
        /// be replaced. Index positions follow key order, so GetByIndex(0) returns the map of the
        /// lowest-valued key.
        /// </summary>
        static public SortedList EnumMapList
        {
            get
            {
                return enumMapList;
            }
        }

    }
}
