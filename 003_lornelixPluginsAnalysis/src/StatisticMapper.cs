/*
 * A static constructor runs once to fill a shared sorted table that maps each StatisticType to an
 * EnumMap built from that key and three strings.
 */
using System.Collections;

namespace lornelix.Plugins.Analysis
{
	public class StatisticMapper
	{
		private static SortedList enumMapList;
		static StatisticMapper()
		{			
			// Twelve is only the initial capacity for the five entries. SortedList keeps them
			// ordered by key, and Add throws on a repeated key.
			enumMapList = new SortedList(12);		
			enumMapList.Add( StatisticType.TOTAL, new EnumMap( StatisticType.TOTAL, "total", "totals", "total"));
			enumMapList.Add( StatisticType.AVERAGE, new EnumMap( StatisticType.AVERAGE, "average", "averages", "average"));			
			enumMapList.Add( StatisticType.MIN, new EnumMap( StatisticType.MIN, "minimum", "minimums", "minimum" ));
			enumMapList.Add( StatisticType.MAX, new EnumMap( StatisticType.MAX, "maximum", "maximums", "maximum" ));
			enumMapList.Add( StatisticType.STD_DEV, new EnumMap( StatisticType.STD_DEV, "standard deviation", "standard deviations", "standard deviation" ));
		}
		public StatisticMapper()
		{
		}	
		public static SortedList EnumMapList 
		{
			get 
			{
				return enumMapList; 
			}
		}		
	}
}
