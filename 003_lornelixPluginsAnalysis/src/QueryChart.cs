namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Defines the x & y axis.
	/// This is used in the AnalysisQuery class
	/// </summary>
	public enum AnalysisAxisType
	{
		/// <summary>
		/// Which chart edge an axis is drawn on.
		/// </summary>
		TOP,
		BOTTOM,
		LEFT,
		RIGHT,
	}


	/// <summary>
	/// Defines the data types that can be requested
	/// This is used in the AnalysisQuery class
	/// </summary>
	public enum AnalysisDataType
	{
		/// <summary>
		/// The PD_ members are distinct requestable types alongside their plain counterparts;
		/// reordering changes the underlying integer values.
		/// </summary>
		PRICE,
		DEMAND,
		SUPPLY,
		PD_PRICE,
		PD_DEMAND,
		PD_SUPPLY,
	}

	/// <summary>
	/// Defines the periods that can be requested
	/// This is used in the AnalysisQuery class
	/// </summary>
	public enum AnalysisPeriodType
	{
		/// <summary>
		/// Aggregation periods ordered from finest to coarsest.
		/// </summary>
		RAW,
		HALFHOUR,
		DAY,
		WEEK,
		MONTH,
		YEAR,
	}

	/// <summary>
	/// Declares the types of series that can be packed into the
	/// QueryChart class. This class is used in the AnalysisQuery
	/// class
	/// </summary>
	public enum AnalysisSeriesType
	{
		/// <summary>
		/// Series styles a chart series can be drawn with.
		/// </summary>
		BAR,
		LINE,
		POINTS,
		AREA,
		GRID,
		STACKED_BAR,
		OVERLAY_BAR,
	}

	/// <summary>
	/// Delegates for query text and link events; their argument types are declared elsewhere in
	/// this namespace.
	/// </summary>
	public delegate void QueryFragmentTextChangedEventHandler(object sender, QueryFragmentTextChangedEventArgs e);

	public delegate void QueryLinkClickedEventHandler(object sender, QueryLinkClickedEventArgs e);

	/// <summary>
	/// Declares the types of statistic that can be calculated
	/// </summary>
	public enum StatisticType
	{
		/// <summary>
		/// Statistics selectable for a query, each paired with a calculator above.
		/// </summary>
		TOTAL,
		AVERAGE,
		MIN,
		MAX,
		STD_DEV,
	}
}
