/*
 * Builds a fixed table with one EnumMap of display labels for each of twelve DataTrendsType
 * values, keyed by the type. The static constructor fills it once, before the first use of
 * EnumMapList. SortedList orders its keys by the enum's underlying values, so enumeration follows
 * that order, not the order of the Add calls.
 */
using System.Collections;

namespace lornelix.Plugins.Analysis.DataTrends
{
	/// <summary>
	/// Static lookup from each DataTrendsType to its EnumMap of display labels, in the manner of
	/// AnalysisDataMapper.
	/// </summary>
	public class DataTrendsMapper
	{
		static SortedList enumMapList;

		static DataTrendsMapper()
		{
			// The initial capacity of 12 matches the twelve entries added below, so the list never
			// has to grow.
			enumMapList = new SortedList(12);

			// Add throws on a duplicate key, so each type can appear only once. An exception here
			// makes the static constructor fail, and the class then can't be used.
			enumMapList.Add(DataTrendsType.PRICE, new EnumMap(DataTrendsType.PRICE, "30 minute price", "30 minute prices", "30 minute price"));
			enumMapList.Add(DataTrendsType.DEMAND, new EnumMap(DataTrendsType.DEMAND, "30 minute demand", "30 minute demand", "30 minute demand"));
			enumMapList.Add(DataTrendsType.SUPPLY, new EnumMap(DataTrendsType.SUPPLY, "30 minute available generation", "30 minute available generation", "30 minute available generation"));
			enumMapList.Add(DataTrendsType.PD_PRICE, new EnumMap(DataTrendsType.PD_PRICE, "30 minute pre-dispatch price", "30 minute pre-dispatch prices", "30 minute pre-dispatch price"));
			enumMapList.Add(DataTrendsType.PD_DEMAND, new EnumMap(DataTrendsType.PD_DEMAND, "30 minute pre-dispatch demand", "30 minute pre-dispatch demand", "30 minute pre-dispatch demand"));
			enumMapList.Add(DataTrendsType.PD_SUPPLY, new EnumMap(DataTrendsType.PD_SUPPLY, "30 minute pre-dispatch available generation", "30 minute pre-dispatch available generation", "30 minute pre-dispatch available generation"));
			// The six 5 minute entries follow the same pattern as the six 30 minute entries above:
			// price, demand, then supply, actual before pre-dispatch.
			enumMapList.Add(DataTrendsType.PRICE_5MIN, new EnumMap(DataTrendsType.PRICE_5MIN, "5 minute price", "5 minute prices", "5 minute price"));
			enumMapList.Add(DataTrendsType.DEMAND_5MIN, new EnumMap(DataTrendsType.DEMAND_5MIN, "5 minute demand", "5 minute demand", "5 minute demand"));
			enumMapList.Add(DataTrendsType.SUPPLY_5MIN, new EnumMap(DataTrendsType.SUPPLY_5MIN, "5 minute available generation", "5 minute available generation", "5 minute available generation"));
			enumMapList.Add(DataTrendsType.PD_PRICE_5MIN, new EnumMap(DataTrendsType.PD_PRICE_5MIN, "5 minute pre-dispatch price", "5 minute pre-dispatch prices", "5 minute pre-dispatch price"));
			enumMapList.Add(DataTrendsType.PD_DEMAND_5MIN, new EnumMap(DataTrendsType.PD_DEMAND_5MIN, "5 minute pre-dispatch demand", "5 minute pre-dispatch demand", "5 minute pre-dispatch demand"));
			enumMapList.Add(DataTrendsType.PD_SUPPLY_5MIN, new EnumMap(DataTrendsType.PD_SUPPLY_5MIN, "5 minute pre-dispatch available generation", "5 minute pre-dispatch available generation", "5 minute pre-dispatch available generation"));
		}

		/// <summary>
		/// Returns the shared list itself, so any change a caller makes to it is seen by every
		/// later caller.
		/// </summary>
		public static SortedList EnumMapList
		{
			get { return enumMapList; }
		}
	}
}
