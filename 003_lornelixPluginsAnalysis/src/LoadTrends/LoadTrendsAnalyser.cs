/*
 * Builds a load-trend chart series for one load. It either fetches stored feed data or synthesizes
 * a dummy load, then picks a statistic calculator and aggregates the rows over the requested
 * period. The result is wrapped in a single series group. Base-class helpers (GetData,
 * MakeDummyLoad, AggregateDateTime) do the data work, while this class chooses between them and
 * sets the chart formatting. A second Calculate overload instead wraps the TeeChart chart of each
 * existing chart control in a SeriesCollection.
 */
using System.Data;
using System.Collections;
using lornelix.Plugins;
using lornelix.Plugins.Analysis.Calculators;
using Steema.TeeChart;
using Steema.TeeChart.Styles;

namespace lornelix.Plugins.Analysis.LoadTrends
{
    public class LoadTrendsAnalyser : Analyser
    {
        #region member variables

        /// <summary>
        /// Display title returned by Name.
        /// </summary>
        public const string NAME = "Trends (My Consumption)";
        public const string SORT_KEY = "B";

        #endregion

        #region constructors

        public LoadTrendsAnalyser()
        {
            // The input form is created once per analyser instance and kept in the inherited
            // _acInputForm field.
            _acInputForm = new LoadTrendsControl();
        }

        #endregion

        #region methods

        /// <summary>
        /// Performs the calculations and parses them into a format ready
        /// for display
        /// </summary>
        public override ArrayList Calculate(AnalysisInput input)
        {
            AnalysisSeriesGroup analyserSeriesGroup = new
                    AnalysisSeriesGroup("Load Trends");

            ArrayList analyserSeriesGroups = new ArrayList(1);

            // the input is what you would expect it to be
            LTInput lTInput = (LTInput)input;

            // figure out what table to use based on loadType
            DataTable dataTable;
            // Feed loads read stored data for the date range; other loads get a synthetic table
            // built from capacity, peak-price capacity and region.
            if (lTInput.Load.IsFeed)
            {
                dataTable = GetData(lTInput.Load.LoadId,
                    lTInput.StartDate, lTInput.EndDate);
            }
            else
            {
                dataTable = MakeDummyLoad(lTInput.Load.Capacity,
                    lTInput.Load.PeakPriceCapacity, lTInput.Load.RegionId,
                    lTInput.StartDate, lTInput.EndDate);
            }

            // set up how the series should look
            string seriesKey = lTInput.Load.LoadId + "-" +
                lTInput.Period.ToString() + "--" + lTInput.Statistic.ToString() +
                "-" + lTInput.StartDate.ToString() + "-" +
                lTInput.EndDate.ToString();
            AnalysisAxisType bottomCategoryAxisType =
                AnalysisAxisType.BOTTOM;
            AnalysisAxisType rightValueAxisType =
                AnalysisAxisType.RIGHT;
            // Dates appear on the bottom axis as day/month/two-digit year, and power appears on
            // the right axis as whole megawatts.
            string dateFormat = "dd/MM/yy";
            string powerFormat = "0 MW";
            string dateTitle = "Date";
            string powerTitle = "Power";

            // The key joins load id, period, statistic and both dates, so load L1 with RAW and
            // AVERAGE gives "L1-RAW--AVERAGE-" followed by the two dates; changing any of these
            // inputs yields a different key.
            SeriesParameters sParam = new SeriesParameters(seriesKey,
                AnalysisSeriesType.LINE, bottomCategoryAxisType,
                rightValueAxisType, dateFormat, powerFormat,
                dateTitle, powerTitle);

            Calculators.AnalysisCalculator calculator = null;

            // what should the values be
            switch(lTInput.Statistic)
            {
                case StatisticType.TOTAL:
                    calculator = new Calculators.SumCalculator();
                    break;
                case StatisticType.AVERAGE:
                    calculator = new Calculators.AverageCalculator();
                    break;
                case StatisticType.MIN:
                    calculator = new Calculators.MinimumCalculator();
                    break;
                case StatisticType.MAX:
                    calculator = new Calculators.MaximumCalculator();
                    break;
                case StatisticType.STD_DEV:
                    calculator = new Calculators.StdDevCalculator();
                    break;
                // Any statistic not listed above falls back to summing, the same as TOTAL.
                default:
                    calculator = new Calculators.SumCalculator();
                    break;
            }

            // do the calculations
            DataTable chartTable;
            // RAW returns early and always averages, so the calculator chosen above is not used on
            // this path, and it runs even when the table has no rows.
            if (lTInput.Period == AnalysisPeriodType.RAW)
            {
                DataTable data = AggregateDateTime(dataTable,
                    AnalysisPeriodType.RAW, new
                    Calculators.AverageCalculator());

                // add to series group
                analyserSeriesGroup.Add(new AnalysisSeries(
                    lTInput, data, sParam, true));

                analyserSeriesGroups.Add(analyserSeriesGroup);
                return analyserSeriesGroups;
            }
            // run the calulations when needed (when table has 1 row or more)
            else if (dataTable.Rows.Count > 0)
            {
                chartTable = AggregateDateTime(dataTable, lTInput.Period,
                    calculator);
            }
            else
            {
                // An empty table is charted as-is, without aggregation.
                chartTable = dataTable;
            }

            // add to series group
            analyserSeriesGroup.Add(new AnalysisSeries(
                lTInput, chartTable, sParam, true));

            // The returned list always holds exactly one group containing one series.
            analyserSeriesGroups.Add(analyserSeriesGroup);

            return analyserSeriesGroups;
        }

        public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
        {
            ArrayList seriesCollections = new ArrayList();
            // The foreach casts each element to usrc_AnalyserChart, so an element of any other
            // type throws InvalidCastException.
            foreach(usrc_AnalyserChart g in graphs)
            {
                seriesCollections.Add(new SeriesCollection(g.chtChart.Chart));
            }
            return seriesCollections;
        }

       #endregion

        #region get-et

        /// <summary>
        /// Name and SortKey expose the constants declared at the top of the class.
        /// </summary>
        public override string Name
        {
            get
            {
                return NAME;
            }
        }
        public override string SortKey
        {
            get
            {
                return SORT_KEY;
            }
        }

        #endregion
    }
}
