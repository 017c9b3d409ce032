/*
 * Works out the cumulative energy and cost of producing a number of units over a date range, as
 * two bar-chart series groups. Calculate reads the input's load data, or synthetic data for a
 * non-feed load, and the GetMLFData table for the load's connection point. It averages both
 * tables. It multiplies the load average by the period's hours to get total MWh, and that by the
 * other average to get total dollars. It then spreads each total evenly over rows 1 to NumWidgets.
 * The second Calculate overload only wraps each chart's TeeChart chart in a SeriesCollection.
 */
namespace lornelix.Plugins.Analysis.WidgetCost
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Windows.Forms;
	using System.Globalization;

	using Steema.TeeChart.Styles;

	using lornelix.Plugins.LoadProfiles;
    using lornelix.Plugins.Analysis.Calculators;

	public class WCAnalyser : Analyser
	{
		public const string NAME = "Production Costing";
		public const string SORT_KEY = "H";

		/// <summary>
		/// The WidgetCostControl created here is the form that builds the WCInput which Calculate
		/// casts to.
		/// </summary>
		public WCAnalyser()
		{
			_acInputForm = new WidgetCostControl();
		}

        public override ArrayList Calculate(AnalysisInput input)
        {
            ArrayList seriesGroups = new ArrayList(1);
            // A null input gives null, not an empty list.
            if (input == null)
            {
                return null;
            }
            WCInput wi = (WCInput)input;
            DataTable mlfData = GetMLFData(wi.Load.ConnectionPointId, wi.StartDate, wi.EndDate);
            DataTable rawData;
            // if the load is a feed, just get the data, else make up a load
            if (wi.Load.IsFeed)
            {
                rawData = GetData(wi.Load.LoadId, wi.StartDate, wi.EndDate);
            }
            else
            {
                // A load that is not a feed has no stored series, so one is built from its
                // capacity, peak price capacity and region.
                rawData = MakeDummyLoad(wi.Load.Capacity, wi.Load.PeakPriceCapacity, wi.Load.RegionId, wi.StartDate, wi.EndDate);
            }
            TimeSpan period = wi.EndDate - wi.StartDate;
            double avgLoadMW = Aggregate(rawData, new AverageCalculator());
            // A NaN average is taken as zero, so the totals below become zero rather than NaN.
            if (double.IsNaN(avgLoadMW))
            {
                avgLoadMW = 0.0;
            }
            double avgMLF = Aggregate(mlfData, new AverageCalculator());
            if (double.IsNaN(avgMLF))
            {
                avgMLF = 0.0;
            }
            // total MWh = load in MW * time in hours
            double totalMWh = avgLoadMW * period.TotalHours;
            // total dollars = MW in MWh * total MWh
            double totalDollars = avgMLF * totalMWh;
            // For example, an average of 10 MW over one day gives 10 × 24 = 240 MWh, and an
            // average of 50 then gives 12,000 dollars.
            DataTable dollarsData = new DataTable();
            dollarsData.Columns.Add(new DataColumn("XValue", typeof(int)));
            dollarsData.Columns.Add(new DataColumn("YValue", typeof(double)));
            // start with 1/numWidgets each
            for (int i = 1; i <= wi.NumWidgets; i++)
            {
                // Row i holds i/NumWidgets of the total: with 4 units and 12,000 dollars, the rows
                // are 3,000, 6,000, 9,000 and 12,000. A count of zero or less adds no rows.
                dollarsData.Rows.Add(new object[] { i, (totalDollars * i) / wi.NumWidgets });
            }

            DataTable mwhData = new DataTable();
            mwhData.Columns.Add(new DataColumn("XValue", typeof(int)));
            mwhData.Columns.Add(new DataColumn("YValue", typeof(double)));
            // start with 1/numWidgets each
            for (int i = 1; i <= wi.NumWidgets; i++)
            {
                mwhData.Rows.Add(new object[] { i, (totalMWh * i) / wi.NumWidgets });
            }

            // first the dollars
            AnalysisSeriesGroup asg1 = new AnalysisSeriesGroup("Cost Per " + wi.WidgetType + " in Dollars");
            // The id differs from pid2 only in its unit tag, which keeps the two series apart.
            string pid1 = wi.Load.LoadId + "-" + wi.NumWidgets + "-" + wi.WidgetType + "-dollars-" + wi.StartDate + "-" + wi.EndDate;
            SeriesParameters sp1 = new SeriesParameters(pid1, AnalysisSeriesType.BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "0", "$0.00", "Number of " + wi.WidgetType, "Cumulative cost in dollars");
            asg1.Add(new AnalysisSeries(wi, dollarsData, sp1, false));
            seriesGroups.Add(asg1);
            // now the MW
            string pid2 = wi.Load.LoadId + "-" + wi.NumWidgets + "-" + wi.WidgetType + "-MWh-" + wi.StartDate + "-" + wi.EndDate;
            // The MWh series is drawn against the right axis, where the dollars series uses the
            // left.
            SeriesParameters sp2 = new SeriesParameters(pid2, AnalysisSeriesType.BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.RIGHT, "0", "0 MWh", "Number of " + wi.WidgetType, "Cumulative cost in Megawatt-hours");
            AnalysisSeriesGroup asg2 = new AnalysisSeriesGroup("Cost Per " + wi.WidgetType + " in MWh");
            asg2.Add(new AnalysisSeries(wi, mwhData, sp2, false));
            seriesGroups.Add(asg2);
            return seriesGroups;
        }

        /// <summary>
        /// The input is ignored, and each element of graphs is cast to usrc_AnalyserChart. The
        /// order of the returned list follows the order of graphs.
        /// </summary>
        public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
        {
            ArrayList seriesCollections = new ArrayList();
            foreach (usrc_AnalyserChart ac in graphs)
                seriesCollections.Add(new SeriesCollection(ac.chtChart.Chart));
            return seriesCollections;
        }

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

        public override int NumCharts
        {
            get
            {
                // This count matches the two series groups that Calculate returns.
                return 2;
            }
        }
	}
} // end of namespace
