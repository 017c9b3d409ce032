/*
 * Builds, once per process in a static constructor, a shared SortedList that maps six
 * AnalysisPeriodType values to an EnumMap carrying the value and three display strings, and hands
 * that list out through EnumMapList.
 */
using System.Collections;
using System.Windows.Forms;


namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Mapper for AnalysisPeriodType enum
	/// </summary>
	public class AnalysisPeriodMapper
	{
		private static SortedList enumMapList;

		static AnalysisPeriodMapper()
		{
			// Capacity 5 is only a starting size, and the list grows to hold the six entries. Keys
			// are enum values, so entries are ordered by their numeric value, and adding the same
			// key twice would throw ArgumentException.
			enumMapList = new SortedList(5);
			enumMapList.Add(AnalysisPeriodType.RAW, new EnumMap(AnalysisPeriodType.RAW, "raw", "raw", "raw"));
			enumMapList.Add(AnalysisPeriodType.HALFHOUR, new EnumMap(AnalysisPeriodType.HALFHOUR, "half hour", "half hours", "half hourly"));
			enumMapList.Add(AnalysisPeriodType.DAY, new EnumMap(AnalysisPeriodType.DAY, "day", "days", "daily"));
			enumMapList.Add(AnalysisPeriodType.WEEK, new EnumMap(AnalysisPeriodType.WEEK, "week", "weeks", "weekly"));
			enumMapList.Add(AnalysisPeriodType.MONTH, new EnumMap(AnalysisPeriodType.MONTH, "month", "months", "monthly"));
			enumMapList.Add(AnalysisPeriodType.YEAR, new EnumMap(AnalysisPeriodType.YEAR, "year", "years", "yearly"));
		}

		/// <summary>
		/// Returns the shared list itself, so every caller sees the one instance built by the
		/// static constructor.
		/// </summary>
		public static SortedList EnumMapList
		{
			get{return enumMapList;}
		}
	}
}
