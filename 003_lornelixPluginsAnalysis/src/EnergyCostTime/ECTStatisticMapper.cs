using System.Collections;

namespace lornelix.Plugins.Analysis.EnergyCostTime
{
	/// <summary>
	/// Describes the statistic mapping used by ECT
	/// </summary>
	public class ECTStatisticMapper
	{

		/// <summary>
		/// Shared by all instances; filled once by the static constructor and never changed
		/// afterwards here.
		/// </summary>
		private static ArrayList enumMapList;
		static ECTStatisticMapper()
		{
			// Fill the list of ordered statistics
			enumMapList = new ArrayList(2);
			// The order added here is the order in which the statistics are listed by controls
			// that bind to EnumMapList.
			enumMapList.Add(new EnumMap(ECTStatisticType.TOTAL, "total", "totals", "total"));
			enumMapList.Add(new EnumMap(ECTStatisticType.AVERAGE, "average", "averages", "average"));
		}

		/// <summary>
		/// Gets the list of enum maps used by all gui controls.
		/// </summary>
		public static ArrayList EnumMapList
		{
			get {return enumMapList;}
		}

		public ECTStatisticMapper()
		{
			

		}//ECTStatisticMapper

	}//ECTStatisticMapper

}//lornelix.Plugins.Analysis.EnergyCostTime
