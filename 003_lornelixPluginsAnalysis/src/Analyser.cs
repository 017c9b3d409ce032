using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using lornelix.Plugins.Analysis.Calculators;
using lornelix.Plugins.Analysis.Filters;
using Serilog;
using System.Reflection;
using LorneLix.Data.DatabaseAccess;
using lornelix.Data.DataAccess;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Base for chart analyses; instances sort by SortKey, then Name, then full type name, so two
	/// analysers compare equal only when they share all three.
	/// </summary>
	public abstract class Analyser : IComparable
	{
		#region Member Variables
		protected RegionMapping rm;
		protected bool warningShown;
		protected UserControl _usrcWelcome;
		readonly ILogger _logger = Log.ForContext<Analyser>();
		protected AnalyserControl _acInputForm;
		#endregion

		#region Constructors & Destructors
		public Analyser()
		{
			rm = RegionMappingAccess.Data;
		}
		#endregion

		#region Properties
		public virtual AnalysisSettingsControl SettingsControl
		{
			get	{return null;}
		}
		public virtual int NumCharts
		{
			get {return 1;}
		}
		public virtual UserControl usrcWelcome
		{
			get	{return _usrcWelcome;}
		}
		public AnalyserControl acInputForm
		{
			get	{return _acInputForm;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Maps a timestamp to the key of the bucket it belongs to. Half-hour periods are labelled
		/// by their end, so a reading at exactly 00:00 belongs to the previous half hour, day,
		/// week, month or year. Day and longer buckets are keyed at 00:30 of their first day.
		/// </summary>
		protected DateTime GenerateAggregationPeriodFromPeriod(DateTime period, AnalysisPeriodType type)
		{
			switch (type)
			{
				case AnalysisPeriodType.RAW:
					return period;
				case AnalysisPeriodType.HALFHOUR:
					// A reading on the hour closes the half hour that ends at that hour, e.g.
					// 10:00 stays 10:00 while 10:01 to 10:30 map to 10:30.
					if (period.Minute== 0)
					{
						return new DateTime(period.Year, period.Month, period.Day, period.Hour, 0, 0);
					}
					else if (period.Minute <= 30 && period.Minute >= 1)
					{
						try
						{
							return new DateTime(period.Year, period.Month, period.Day, period.Hour, 0, 0).AddMinutes(30.0);
						}
						catch (ArgumentOutOfRangeException)
						{
							// Rounding up past the last representable time falls back to MaxValue
							// instead of throwing.
							return DateTime.MaxValue;
						}
					}
					else
					{
						try
						{
							return new DateTime(period.Year, period.Month, period.Day, period.Hour, 0, 0).AddHours(1.0);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MaxValue;
						}
					}
					
				case AnalysisPeriodType.DAY:
					// Midnight ends the previous trading day, e.g. 2 Mar 00:00 maps to 1 Mar
					// 00:30.
					if (period.Hour == 0 && period.Minute == 0)
					{
						try
						{
							return new DateTime(period.Year, period.Month, period.Day, 0, 30, 0).AddDays(-1);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MinValue;
						}
					}
					else
					{
						return new DateTime(period.Year, period.Month, period.Day, 0, 30, 0);
					}
				case AnalysisPeriodType.WEEK:
					DateTime start = period;
					// Sunday midnight is the last half hour of the previous week, so step back 30
					// minutes before walking back to the week's Sunday.
					if (start.DayOfWeek == 0 && start.Hour == 0 && start.Minute == 0)
					{
						try
						{
							start = start.AddMinutes(-30.0);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MinValue;
						}						
					}
					while (start.DayOfWeek != 0)
					{
						try
						{
							start = start.AddDays(-1);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MinValue;
						}						
					}
					return new DateTime(start.Year, start.Month, start.Day, 0, 30, 0);
				case AnalysisPeriodType.MONTH:
					// Midnight on the 1st closes the previous month, e.g. 1 Apr 00:00 maps to 1
					// Mar 00:30.
					if (period.Day == 1 && period.Hour == 0 && period.Minute == 0)
					{
						try
						{
							return new DateTime(period.Year, period.Month, 1, 0, 30, 0).AddMonths(-1);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MinValue;
						}						
					}
					else
					{
						return new DateTime(period.Year, period.Month, 1, 0, 30, 0);
					}
				case AnalysisPeriodType.YEAR:
					// Midnight on 1 January closes the previous year.
					if (period.Month == 1 && period.Day == 1 && period.Hour == 0 && period.Minute == 0)
					{
						try
						{
							return new DateTime(period.Year, 1, 1, 0, 30, 0).AddYears(-1);
						}
						catch (ArgumentOutOfRangeException)
						{
							return DateTime.MinValue;
						}
					}
					else
					{
						return new DateTime(period.Year, 1, 1, 0, 30, 0);
					}
				default:
					throw new NotSupportedException(String.Format("The AnalysisPeriodType [{0}] is not supported in the function [{1}].", 
						type.ToString(), MethodInfo.GetCurrentMethod().Name));
			}
		}

		/// <summary>
		/// Call this method to start a calculation.  It will start the process, assuming that there are no excpetions thrown when the parameters are obtained from the user
		/// input fields.
		/// </summary>
		/// <returns>An arraylist of graphs.</returns>
		public ArrayList Calculate()
		{
			// Any exception while reading the input form, as well as a null input, makes this
			// overload return null rather than a list of graphs.
			AnalysisInput input;
			try
			{
				input = acInputForm.GetInput();
			}
			catch (Exception)
			{
				return null;
			}

			if (input == null)
			{
				return null;
			}

			return Calculate(input);
		}

		/// <summary>
		/// The method used to calculate bids.  Each type of bid analysis is implemented by defining this method.
		/// </summary>
		/// <param name="input">The input for the analysis.</param>
		/// <returns>An arraylist of graphs.</returns>
		public abstract ArrayList Calculate(AnalysisInput input);

		public abstract ArrayList Calculate(AnalysisInput input, ArrayList graphs);

		/// <summary>
		/// The method used to group two columns of numerical information.  
		/// </summary>
		/// <param name="dt">The datatable containing the numerica information. Currently this can be an x-y pair.</param>
		/// <param name="ac">The calculator for the aggregation type.</param>
		public double Aggregate(DataTable dt, AnalysisCalculator ac)
		{
			// Only column 1 is fed to the calculator; the whole table collapses to one value.
			ac.Clear();
			foreach (DataRow dr in dt.Rows)
			{
				DateTime dttdata = Convert.ToDateTime(dr[0]);
				ac.AddData(Convert.ToDouble(dr[1]));
			}

			return ac.Calculate();
		}
		/// <summary>
		/// The method used to create aggregated data from a raw set of data.  This method will produce an aggregated table of the specified type,
		/// from the raw data.
		/// The aggregated data is calculted according the the supplied AnalysisCalculator with the appropriate PlotData() contained in it.  The
		/// input datatable is assumed to be an XY pair, where X is typically the DateTime and Y is the value.
		/// </summary>
		/// <param name="dt">The DataTable to aggregate.</param>
		/// <param name="at">The AnalysisPeriodType to aggregate from Raw to.</param>
		/// <param name="ac">The AnalysisCalculator to obtain the aggregated value.</param>
		/// <returns>A new aggregated DataTable.</returns>
		public DataTable AggregateDateTime(DataTable dt, AnalysisPeriodType at, AnalysisCalculator ac)
		{
			// An empty table comes back as the same instance, not a clone.
			if (dt.Rows.Count < 1)
			{
				return dt;
			}

			// Clone keeps the input schema, so column 0 must accept the DateTime bucket keys and
			// column 1 the calculated values.
			DataTable aggregated = dt.Clone();
			ac.Clear();
			switch (at)
			{
				case AnalysisPeriodType.RAW:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.RAW);
					break;
				case AnalysisPeriodType.HALFHOUR:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.HALFHOUR);
					break;
				case AnalysisPeriodType.DAY:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.DAY);
					break;
				case AnalysisPeriodType.WEEK:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.WEEK);
					break;
				case AnalysisPeriodType.MONTH:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.MONTH);
					break;
				case AnalysisPeriodType.YEAR:
					Aggregate(dt, aggregated, ac, AnalysisPeriodType.YEAR);
					break;
			}

			return aggregated;
		}

		/// <summary>
		/// Aggregates TimeSpan based data.
		/// </summary>
		/// <param name="raw">The raw data</param>
		/// <param name="aggregated">The aggregated data being written.</param>
		/// <param name="aggregationType">The aggregation type</param>
		protected void Aggregate(DataTable raw, DataTable aggregated,
			AnalysisCalculator ac, AnalysisPeriodType aggregationType)
		{
			ac.Clear();
			aggregated.Rows.Clear();
			// Values are grouped by bucket first so rows may arrive in any order; the sorted
			// dictionary then emits buckets in ascending time.
			Dictionary<DateTime, List<double>> datetimeData = new Dictionary<DateTime, List<double>>();
			foreach (DataRow dr in raw.Rows)
			{
				// Column 0 is cast directly, so it must already hold DateTime values.
				DateTime dttXVal = (DateTime)dr[0];
				double dblYVal = Convert.ToDouble(dr[1]);
				DateTime aggregatedPeriod = GenerateAggregationPeriodFromPeriod(dttXVal, aggregationType);
				if (datetimeData.ContainsKey(aggregatedPeriod))
				{
					datetimeData[aggregatedPeriod].Add(dblYVal);
				}
				else
				{
					datetimeData.Add(aggregatedPeriod, new List<double>() { dblYVal });
				}
			}

			SortedDictionary<DateTime, double> aggregatedData = new SortedDictionary<DateTime, double>();
			foreach (KeyValuePair<DateTime, List<double>> kvp in datetimeData)
			{
				ac.Clear();
				foreach (double dblYVal in kvp.Value)
				{
					ac.AddData(dblYVal);
				}
				aggregatedData.Add(kvp.Key, ac.Calculate());
			}

			foreach (KeyValuePair<DateTime, double> kvp in aggregatedData)
			{
				aggregated.Rows.Add(new object[] { kvp.Key, kvp.Value });
			}
		}

		/// <summary>
		/// The method used to create aggregated data from a raw set of data.  This method will produce an aggregated table of the specified type, 
		/// from the raw data with the specified band size. The aggregated data is calculted according the the supplied AnalysisCalculator, with 
		/// the adppropriate PlotData() contained in it. The input datatable is assumed to be an XY pair, where X is typically the DateTime 
		/// and Y is the value.
		/// </summary>
		/// <param name="raw">The DataTable to aggregate.</param>
		/// <param name="bandSize">The aggregation size.</param>
		/// <param name="ac">The AnalysisCalculator to perform the aggregation.</param>
		public DataTable AggregateNumerical(DataTable raw, double bandSize, AnalysisCalculator ac)
		{
			DataTable aggregated = new DataTable();
			DataColumn xCol = new DataColumn("XValue", typeof(System.Double));
			DataColumn yCol = new DataColumn("YValue", typeof(System.Double));
			aggregated.Columns.Add(xCol);
			aggregated.Columns.Add(yCol);

			DataRow[] drSorted = raw.Select("", "YValue ASC");
			DataRow dr1 = drSorted[0];
			
			double curBand = Convert.ToDouble(dr1[1]);
			curBand = GetBand(curBand, bandSize);
			double nextBand = curBand + bandSize;
			
			ac.Clear();
			foreach (DataRow dr in drSorted)
			{
				double yVal = Convert.ToDouble(dr[1]);
				if (yVal < nextBand)
				{
					ac.AddData(yVal);
				}
				else
				{
					aggregated.Rows.Add(new object[] { curBand, ac.Calculate()});
					ac.Clear();
					ac.AddData(yVal);
					// Skips forward over empty bands so curBand becomes the band holding yVal,
					// e.g. bandSize 10, yVal 37 moves curBand to 30.
					for (; nextBand <= yVal; nextBand += bandSize)
					{
						curBand = nextBand;
					}
				}
			}
			aggregated.Rows.Add(new object[] { curBand, ac.Calculate() });

			return aggregated;
		}
		/// <summary>
		/// Emits a row for every band from bandStart up to bandEnd, including empty ones, so the
		/// number of rows is fixed by the range rather than by the data.
		/// </summary>
		public DataTable AggregateNumerical(DataTable raw, double bandStart, double bandEnd, double bandSize, AnalysisCalculator ac)
		{
			DataTable aggregated = new DataTable();
			DataColumn xCol = new DataColumn("XValue", typeof(System.Double));
			DataColumn yCol = new DataColumn("YValue", typeof(System.Double));
			aggregated.Columns.Add(xCol);
			aggregated.Columns.Add(yCol);

			DataRow[] drSorted = raw.Select("", "YValue ASC");
			double curBand = bandStart;

			double nextBand = curBand + bandSize;
			// The top band is the one whose end reaches bandEnd, or falls short of it by rounding only
			// (a band size of range / number of bands): it holds every value up to bandEnd, bandEnd included.
			double topBandEnd = bandEnd - bandSize / 1000000;
			
			ac.Clear();
			foreach (DataRow dr in drSorted)
			{
				double yVal = Convert.ToDouble(dr[1]);
				if (yVal < nextBand || nextBand >= topBandEnd)
				{
					ac.AddData(yVal);
				}
				else
				{
					while (nextBand <= yVal && nextBand < topBandEnd)
					{
						aggregated.Rows.Add(new object[] { curBand, ac.Calculate()});
						ac.Clear();
						curBand = nextBand;
						nextBand += bandSize;

						if ((curBand <= yVal && yVal < nextBand) || nextBand >= topBandEnd)
						{
							ac.AddData(yVal);
						}
					}
				}
			}
			// Fills in the remaining bands up to the top band after the data runs out.
			for (; curBand < topBandEnd; nextBand += bandSize)
			{
				aggregated.Rows.Add(new object[] { curBand, ac.Calculate() });
				ac.Clear();
				curBand = nextBand;
			}

			return aggregated;
		}
		/// <summary>
		/// Returns a new table with the same schema holding copies of the rows that match the
		/// DataView filter, in the given sort order.
		/// </summary>
		public static DataTable Filter(DataTable raw, string filter, string order)
		{
			DataView dv = new DataView(raw, filter, order, DataViewRowState.CurrentRows);
			DataTable dt = raw.Clone();
			foreach (DataRowView drv in dv)
			{
				dt.ImportRow(drv.Row);
			}
			return dt;
		}
		/// <summary>
		/// Routes to the matching period filter; HALFHOUR has no case and yields an empty result.
		/// </summary>
		protected DataTable Filter(DataTable dt, AnalysisPeriodType period, AnalysisFilter f)
		{
			DataTable results = dt.Clone();
			switch (period)
			{
				case AnalysisPeriodType.RAW:
					FilterByHalfHour(dt, results, f);
					break;
				case AnalysisPeriodType.DAY:
					FilterByDay(dt, results, f);
					break;
				case AnalysisPeriodType.WEEK:
					FilterByWeek(dt, results, f);
					break;
				case AnalysisPeriodType.MONTH:
					FilterByMonth(dt, results, f);
					break;
				case AnalysisPeriodType.YEAR:
					FilterByYear(dt, results, f);
					break;
			}

			return results;
		}
		/// <summary>
		/// Walks rows from newest to oldest, handing each half-hour group to the filter; the rows
		/// must be in descending time order.
		/// </summary>
		private void FilterByHalfHour(DataTable raw, DataTable filtered, AnalysisFilter f)
		{
			// Row 0 must exist and be the latest reading, because the first window is built from
			// it.
			DateTime currentDate = Convert.ToDateTime(raw.Rows[0][0]);
			DateTime bound;
			// Like the aggregation keys, a half hour is (lowerBound, bound], so 10:00 falls in
			// 09:30 to 10:00.
			if (currentDate.Minute > 0 && currentDate.Minute <= 30)
			{
				bound = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentDate.Hour, 30, 0);
			}
			else
			{

				bound = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentDate.Hour, 0, 0);
				if (currentDate.Minute != 0)
				{
					bound = bound.AddHours(1.0);
				}
			}
			DateTime lowerBound = bound.AddMinutes(-30.0);
			foreach (DataRow dr in raw.Rows)
			{
				DateTime date = Convert.ToDateTime(dr[0]);
				if (date > lowerBound)
				{
					f.AddData(dr);	// Add data to aggregation.
				}
				else
				{
					f.Filter();
					f.TransferData(filtered);
					f.Clear();
					f.AddData(dr);
					// Steps the window back until it covers this row, so gaps in the data are
					// skipped.
					while (lowerBound >= Convert.ToDateTime(dr[0]))
					{
						lowerBound = lowerBound.AddMinutes(-30.0);
					}
					bound = lowerBound.AddMinutes(30.0);
				}
			}
			f.Filter();
			f.TransferData(filtered);
		}
		/// <summary>
		/// The same newest-first grouping by calendar day starting at midnight; rows must be sorted
		/// descending.
		/// </summary>
		private void FilterByDay(DataTable raw, DataTable filtered, AnalysisFilter f)
		{
			DateTime currentDate = Convert.ToDateTime(raw.Rows[0][0]).Date;
			foreach (DataRow dr in raw.Rows)
			{
				DateTime date = Convert.ToDateTime(dr[0]);
				if (date >= currentDate)
				{
					f.AddData(dr);	// Add data to aggregation.
				}
				else
				{
					f.Filter();
					f.TransferData(filtered);
					f.Clear();
					f.AddData(dr);
					while (currentDate > Convert.ToDateTime(dr[0]))
					{
						currentDate = currentDate.AddDays(-1);
					}
				}
			}
			f.Filter();
			f.TransferData(filtered);
		}
		private void FilterByWeek(DataTable raw, DataTable filtered, AnalysisFilter f)
		{
			DateTime currentDate = Convert.ToDateTime(raw.Rows[0][0]).Date;
			// DayOfWeek is 0 for Sunday, so this moves back to the Sunday starting the week.
			currentDate = currentDate.AddDays((double)currentDate.DayOfWeek * -1);
			foreach (DataRow dr in raw.Rows)
			{
				DateTime date = Convert.ToDateTime(dr[0]);
				if (date >= currentDate)
				{
					f.AddData(dr);	// Add data to aggregation.
				}
				else
				{
					f.Filter();
					f.TransferData(filtered);
					f.Clear();
					f.AddData(dr);
					while (currentDate > Convert.ToDateTime(dr[0]))
					{
						currentDate = currentDate.AddDays(-7);
					}
				}
			}
			f.Filter();
			f.TransferData(filtered);
		}
		private void FilterByMonth(DataTable raw, DataTable filtered, AnalysisFilter f)
		{
			DateTime currentDate = Convert.ToDateTime(raw.Rows[0][0]).Date;
			// Moves back to the 1st of the month, e.g. the 17th goes back 16 days.
			currentDate = currentDate.AddDays(currentDate.Day * -1 + 1);
			foreach (DataRow dr in raw.Rows)
			{
				DateTime date = Convert.ToDateTime(dr[0]);
				if (date >= currentDate)
				{
					f.AddData(dr);	// Add data to aggregation.
				}
				else
				{
					f.Filter();
					f.TransferData(filtered);
					f.Clear();
					f.AddData(dr);
					while (currentDate > Convert.ToDateTime(dr[0]))
					{
						currentDate = currentDate.AddMonths(-1);
					}
				}
			}
			f.Filter();
			f.TransferData(filtered);
		}
		private void FilterByYear(DataTable raw, DataTable filtered, AnalysisFilter f)
		{
			DateTime currentDate = Convert.ToDateTime(raw.Rows[0][0]).Date;
			// Moves back to 1 January.
			currentDate = currentDate.AddDays(currentDate.DayOfYear * -1 + 1);
			foreach (DataRow dr in raw.Rows)
			{
				DateTime date = Convert.ToDateTime(dr[0]);
				if (date >= currentDate)
				{
					f.AddData(dr);	// Add data to aggregation.
				}
				else
				{
					f.Filter();
					f.TransferData(filtered);
					f.Clear();
					f.AddData(dr);
					while (currentDate > Convert.ToDateTime(dr[0]))
					{
						currentDate = currentDate.AddYears(-1);
					}
				}
			}
			f.Filter();
			f.TransferData(filtered);
		}

		/// <summary>
		/// Retrieve the data from the database for the specified range and type.
		/// </summary>
		/// <param name="dataType">The type of data.</param>
		/// <param name="start">The start of the time range.</param>
		/// <param name="end">The end of the time range.</param>
		/// <returns>The requested data.</returns>
		protected DataTable GetData(string dataType, DateTime start, DateTime end)
		{
			DataTable data = new DataTable();

			AppData.ReadTimeSpanValueData(dataType, data, start, end);
			// Column 0 becomes the key, so each timestamp can appear only once.
			data.PrimaryKey = new DataColumn[] { data.Columns[0] };
			CheckDataComplete(data, start, end);
			return data;
		}
		protected DataTable GetMLFData(string conPointId, DateTime start, DateTime end)
		{
			string sCommand = "TSV_MLFAdjustedPrice";
			Dictionary<string, object> dic = new Dictionary<string, object>();
			dic.Add("StartDate", start);
			dic.Add("EndDate", end);
			dic.Add("ConPointId", conPointId);

			DataTable data = new DataTable();
			data.Columns.Add("XValue", typeof(DateTime));
			data.Columns.Add("YValue", typeof(double));
			data.PrimaryKey = new DataColumn[] { data.Columns["XValue"] };

			DataAccessManager.ReadData(sCommand, data, dic);
			CheckDataComplete(data, start, end);
			return data;
		}
		/// <summary>
		/// Rows are created from endDate back to startDate in 30-minute steps, so the result is
		/// newest first and includes both ends when they line up on the step.
		/// </summary>
		protected DataTable MakeFlatLoad(double mw, DateTime startDate, DateTime endDate)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("XValue", typeof(System.DateTime));
			dt.Columns.Add("YValue", typeof(System.Double));
			dt.PrimaryKey = new DataColumn[] { dt.Columns["XValue"] };
			for (DateTime dttData = endDate; dttData >= startDate; dttData = dttData.AddMinutes(-30))
			{
				dt.Rows.Add(new object[] {dttData, mw});
			}
			return dt;
		}
		protected DataTable MakeDummyLoad(double capacity, double peakPriceCapacity, string region, DateTime startDate, DateTime endDate)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("XValue", typeof(System.DateTime));
			dt.Columns.Add("YValue", typeof(System.Double));
			dt.PrimaryKey = new DataColumn[] { dt.Columns["XValue"] };
			// Hours 07:00 to 22:59 outside peak holidays get capacity plus peakPriceCapacity; all
			// other half hours get capacity alone.
			double peakPrice = capacity + peakPriceCapacity;
			double normalPrice = capacity;
			for(DateTime dttData = endDate; dttData >= startDate; dttData = dttData.AddMinutes(-30) )
			{
				bool peakHoliday = (rm.PeakHolidays.FindByRegionDate(region, dttData.Date) != null);
				if (dttData.Hour >= 7 && dttData.Hour < 23 && !peakHoliday)
				{
					dt.Rows.Add(new object[] {dttData, peakPrice});
				}
				else
				{
					dt.Rows.Add(new object[] {dttData, normalPrice});
				}
			}
			return dt;
		}
		protected void CheckDataComplete(DataTable allData, DateTime start, DateTime end)
		{
			if (AnalysisSettings.ShowDataWarnings)
			{
				// Expects one row per half hour, e.g. a 24-hour range should hold 48 rows. The
				// warning shows at most once for each analyser instance.
				TimeSpan subtraction = end-start;
				int shouldContain = (int)Math.Ceiling(subtraction.TotalHours * 2);
				if (shouldContain > allData.Rows.Count && !warningShown)
				{
					MessageBox.Show(_acInputForm.FindForm(), "The database is missing some trading data. The calculation will be attempted using only the available data.",
						"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					warningShown = true;
				}
			}
		}
		
		/// <summary>
		/// Rounds a value down to the lower edge of its band, e.g. 37 with size 10 gives 30; a
		/// negative value also moves down by an extra band.
		/// </summary>
		protected double GetBand(double val, double bandSize)
		{
			double curBand;
			if (val < 0)
			{
				curBand =  val - bandSize - val % bandSize;
			}
			else
			{
				curBand =  val - val % bandSize;
			}
			return curBand;
		}
		/// <summary>
		/// Counts band edges from minBand to maxBand inclusive, e.g. 0 to 30 in steps of 10 gives
		/// 4. Half a band of margin keeps maxBand counted when repeated addition of a fractional
		/// band size steps just past it.
		/// </summary>
		protected int NumBands(double minBand, double maxBand, double bandSize)
		{
			int res = 0;
			for(double band = minBand; band <= maxBand + bandSize / 2; band += bandSize)
			{
				res++;
			}
			return res;
		}
		/// <summary>
		/// Changes the table in place, summing from the end so that each row holds its own value
		/// plus all the later ones.
		/// </summary>
		protected DataTable MakeCumulative(DataTable table)
		{
			for (int i = table.Rows.Count-1; i > 0; i--)
			{
				DataRow row = table.Rows[i];
				DataRow prevRow = table.Rows[i - 1];
				prevRow[1] = Convert.ToDouble(prevRow[1]) + Convert.ToDouble(row[1]);
			}
			return table;
		}
		protected DataTable CopyTable(DataTable source)
		{
			DataTable dt = source.Clone();
			foreach (DataRow dr in source.Rows)
			{
				dt.ImportRow(dr);
			}
			return dt;
		}
		#endregion

		// BEGIN IComparable Members

		public int CompareTo(Object obj)
		{
			// Only subclasses pass this check; a null obj throws when GetType is called on it.
			if (!obj.GetType().IsSubclassOf(typeof(Analyser)))
			{
				throw new ArgumentException("Incorrect type", "obj");
			}
			else
			{
				Analyser analyser = (Analyser)obj;
				if (SortKey != analyser.SortKey)
				{
					return SortKey.CompareTo(analyser.SortKey);
				}
				else
				{
					if (Name != analyser.Name)
					{
						return Name.CompareTo(analyser.Name);
					}
					else
					{
						return GetType().FullName.CompareTo(analyser.GetType().FullName);
					}
				}
			}
		}
		public abstract string Name {get;}
		public abstract string SortKey {get;}
		// END IComparable Members
	}
}
