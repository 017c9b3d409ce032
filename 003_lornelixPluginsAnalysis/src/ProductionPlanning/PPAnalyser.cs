using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using lornelix.Plugins.LoadProfiles;
using lornelix.Plugins.Analysis;
using LorneLix.Data.DatabaseAccess;

namespace lornelix.Plugins.Analysis.ProductionPlanning
{
    /// <summary>
    /// ProductionPlanning Analyser plugin for LorneLix.
    /// </summary>
    public class PPAnalyser : Analyser
    {
        public const string NAME = "Production Planning";
        public const string SORT_KEY = "G";

        public PPAnalyser()
            : base()
		{
            //Here we tell the base Analyser what to use for the input form for this plugin
			_acInputForm = new ProductionPlanningControl();
		}


        /// <summary>
        /// Returns the key on which to sort this Analyser's ListViewItem (hence tab position)
        /// </summary>
        public override string SortKey
        {
            get
            {
                return SORT_KEY;
            }
        }

		public override string Name
		{
			get
			{
				return NAME;
			}
		}

        /// <summary>
        /// Returns the settings control for this Analyser.
        /// </summary>
        public override AnalysisSettingsControl SettingsControl
        {
            get
            {
                return new PPSettingsControl();
            }
        }

        /// <summary>
        /// Goes through the rows of a DataTable and adds their XValues and YValues
        /// to the same Columns of a new row in a second table
        /// </summary>
        /// <param name="t">The DataTable to add rows to that are constructed as follows:
        /// t.Rows.Add(new object[2] { row["XValue"], row["YValue"] }</param>
        /// <param name="r">The DataRows to add to the first parameter in the above manner</param>
        private static void addRows(DataTable t, DataRow[] r)
        {
            foreach (DataRow row in r)
                t.Rows.Add(new object[2] { row["XValue"], row["YValue"] });
        }

        private static void addRows(DataTable t, DataRow[] r, int start, int end)
        {
            for (; start < end; start++)
            {
                t.Rows.Add(new object[2] { r[start]["XValue"], r[start]["YValue"] });
            }
        }

        /// <summary>
        /// Calculates the ProductionPlanning series.
        /// </summary>
        /// <param name="input">The input data for the calculation.</param>
        /// <returns>A collection of AnalysisSeriesGroups.</returns>
        public override ArrayList Calculate(AnalysisInput input)
        {
            ArrayList sgs = new ArrayList(1);

            // The cast assumes the caller passes a PPInput; any other AnalysisInput throws
            // InvalidCastException here.
            PPInput ppInput = (PPInput)input;


            int numberOfRowsSummed = 0;
            double windowCost = 0.0;
            double totalWindowCost = 0;
            double lastRowFraction = 0.0;
            double runningMin = double.PositiveInfinity;
            int bestStartRow = 0;
            DataTable graphPricingData;
            DataTable resultPricingData;

            if (ppInput.PDScenario == ProductionPlanningType.PD_PRICE)
            {
                // Get the most recent data from the most recent predispatch run
                graphPricingData = GetMLFPredispatchPrice(ppInput.Load.ConnectionPointId, ppInput.StartDate, ppInput.EndDate);
            }
            else
            {
                string scenario;
                switch (ppInput.PDScenario)
                {
                    case ProductionPlanningType.PDS1_PRICE:
                        scenario = "RRPEEP1";
                        break;

                    case ProductionPlanningType.PDS2_PRICE:
                        scenario = "RRPEEP2";
                        break;

                    case ProductionPlanningType.PDS3_PRICE:
                        scenario = "RRPEEP3";
                        break;

                    case ProductionPlanningType.PDS4_PRICE:
                        scenario = "RRPEEP4";
                        break;

                    case ProductionPlanningType.PDS5_PRICE:
                        scenario = "RRPEEP5";
                        break;

                    case ProductionPlanningType.PDS6_PRICE:
                        scenario = "RRPEEP6";
                        break;

                    case ProductionPlanningType.PDS7_PRICE:
                        scenario = "RRPEEP7";
                        break;

                    case ProductionPlanningType.PDS8_PRICE:
                        scenario = "RRPEEP8";
                        break;

                    case ProductionPlanningType.PDS9_PRICE:
                        scenario = "RRPEEP9";
                        break;

                    case ProductionPlanningType.PDS10_PRICE:
                        scenario = "RRPEEP10";
                        break;

                    case ProductionPlanningType.PDS11_PRICE:
                        scenario = "RRPEEP11";
                        break;

                    case ProductionPlanningType.PDS12_PRICE:
                        scenario = "RRPEEP12";
                        break;

                    case ProductionPlanningType.PDS13_PRICE:
                        scenario = "RRPEEP13";
                        break;

                    case ProductionPlanningType.PDS14_PRICE:
                        scenario = "RRPEEP14";
                        break;

                    case ProductionPlanningType.PDS15_PRICE:
                        scenario = "RRPEEP15";
                        break;

                    case ProductionPlanningType.PDS16_PRICE:
                        scenario = "RRPEEP16";
                        break;

                    case ProductionPlanningType.PDS17_PRICE:
                        scenario = "RRPEEP17";
                        break;

                    case ProductionPlanningType.PDS18_PRICE:
                        scenario = "RRPEEP18";
                        break;

                    case ProductionPlanningType.PDS19_PRICE:
                        scenario = "RRPEEP19";
                        break;

                    case ProductionPlanningType.PDS20_PRICE:
                        scenario = "RRPEEP20";
                        break;

                    case ProductionPlanningType.PDS21_PRICE:
                        scenario = "RRPEEP21";
                        break;

                    case ProductionPlanningType.PDS22_PRICE:
                        scenario = "RRPEEP22";
                        break;

                    case ProductionPlanningType.PDS23_PRICE:
                        scenario = "RRPEEP23";
                        break;

                    case ProductionPlanningType.PDS24_PRICE:
                        scenario = "RRPEEP24";
                        break;

                    case ProductionPlanningType.PDS25_PRICE:
                        scenario = "RRPEEP25";
                        break;

                    case ProductionPlanningType.PDS26_PRICE:
                        scenario = "RRPEEP26";
                        break;

                    case ProductionPlanningType.PDS27_PRICE:
                        scenario = "RRPEEP27";
                        break;

                    case ProductionPlanningType.PDS28_PRICE:
                        scenario = "RRPEEP28";
                        break;

                    case ProductionPlanningType.PDS29_PRICE:
                        scenario = "RRPEEP29";
                        break;

                    case ProductionPlanningType.PDS30_PRICE:
                        scenario = "RRPEEP30";
                        break;

                    case ProductionPlanningType.PDS31_PRICE:
                        scenario = "RRPEEP31";
                        break;

                    case ProductionPlanningType.PDS32_PRICE:
                        scenario = "RRPEEP32";
                        break;

                    case ProductionPlanningType.PDS33_PRICE:
                        scenario = "RRPEEP33";
                        break;

                    case ProductionPlanningType.PDS34_PRICE:
                        scenario = "RRPEEP34";
                        break;

                    case ProductionPlanningType.PDS35_PRICE:
                        scenario = "RRPEEP35";
                        break;

                    case ProductionPlanningType.PDS36_PRICE:
                        scenario = "RRPEEP36";
                        break;

                    case ProductionPlanningType.PDS37_PRICE:
                        scenario = "RRPEEP37";
                        break;

                    case ProductionPlanningType.PDS38_PRICE:
                        scenario = "RRPEEP38";
                        break;

                    case ProductionPlanningType.PDS39_PRICE:
                        scenario = "RRPEEP39";
                        break;

                    case ProductionPlanningType.PDS40_PRICE:
                        scenario = "RRPEEP40";
                        break;

                    case ProductionPlanningType.PDS41_PRICE:
                        scenario = "RRPEEP41";
                        break;

                    case ProductionPlanningType.PDS42_PRICE:
                        scenario = "RRPEEP42";
                        break;

                    case ProductionPlanningType.PDS43_PRICE:
                        scenario = "RRPEEP43";
                        break;
                    default:
                        // Unknown scenarios fall back to the first sensitivity column rather than
                        // failing.
                        scenario = "RRPEEP1";
                        break;
                }
                graphPricingData = GetMLFSensitivities(scenario, ppInput.Load.ConnectionPointId, ppInput.StartDate, ppInput.EndDate);
            }

            resultPricingData = graphPricingData.Clone();

            // The production row is used without a null check, so a widget and load pair with no
            // row throws here.
            ProductionData.ProductionRow prodRow = ProductionDataAccess.Data.Production.FindByWidgetLoad(ppInput.WidgetType, ppInput.Load.LoadId);
            double hoursPerWidget = prodRow.HoursPerWidget;
            double blocksNeeded = hoursPerWidget * ppInput.NumWidgets;
            // Concurrent units share the same hours, so wall-clock time is total unit-hours
            // divided by how many run at once.
            double blocksWholeNeeded = blocksNeeded / prodRow.ConcurrentWidgets;

            TimeSpan plannedTime = ppInput.EndDate - ppInput.StartDate;
            TimeSpan timeRequired = TimeSpan.FromHours(blocksWholeNeeded);

            // Is the requested production possible in the time specified?
            if (plannedTime < timeRequired)
            {

                MessageBox.Show(this._acInputForm.FindForm(), "That number of units cannot be produced between Start Date and End Date.");
                return null;
            }

            // Prices are per half hour, so hours double to rows. For example 3.25 hours of
            // whole-unit time gives 6.5, so six full rows plus a half-used seventh.
            numberOfRowsSummed = (int)Math.Floor(blocksWholeNeeded * 2);

            // Fraction of the last half-hour row actually used, in [0, 1). In the example above it
            // is 0.5.
            lastRowFraction = blocksWholeNeeded * 2 - numberOfRowsSummed;

            // Counts the partially used row too, which is added below, so the window never reads
            // past the end of the table.
            if (Math.Ceiling(blocksWholeNeeded * 2) > graphPricingData.Rows.Count)
            {
                MessageBox.Show(this._acInputForm.FindForm(), "There is not enough available data for the calculation to complete.");
                return null;
            }

            // if there isn't a whole number of blocks make sure we use the partially used blocks
            if (lastRowFraction != 0)
            {
                // The partially used row still has to be priced, so it takes a whole slot in the
                // window.
                numberOfRowsSummed++;
            }

            // Sliding-window search: price the first window once, then move it one row at a time
            // by taking out the leaving row and adding the entering one, so each step costs the
            // same whatever the window length.
            if (ppInput.Contiguous)
            {
                for (int i = 0; i < numberOfRowsSummed - 1; i++)
                    windowCost += Convert.ToDouble(graphPricingData.Rows[i]["YValue"]);

                // if there isn't a whole number of blocks make sure we use the partially used blocks
                if (lastRowFraction == 0)
                    windowCost += Convert.ToDouble(graphPricingData.Rows[numberOfRowsSummed - 1]["YValue"]);
                else
                    windowCost += Convert.ToDouble(graphPricingData.Rows[numberOfRowsSummed - 1]["YValue"]) * lastRowFraction;

                // totalWindowCost accumulates every window's cost; runningMin and bestStartRow track the
                // cheapest window, which starts at row 0 until a strictly cheaper one is found, so
                // ties keep the earliest start.
                totalWindowCost = windowCost;
                runningMin = windowCost;

                // now sum the surrounding rows and find the min sum across the day.
                for (int row = 1; row + numberOfRowsSummed <= graphPricingData.Rows.Count; row++)
                {
                    // With a partial last row the window's old last row is weighted by the
                    // fraction, so moving it back to full weight removes fraction times price and
                    // adds full price before the new last row is added at the fraction.
                    if (lastRowFraction == 0)
                        windowCost = windowCost - Convert.ToDouble(graphPricingData.Rows[row - 1]["YValue"]) + Convert.ToDouble(graphPricingData.Rows[row + numberOfRowsSummed - 1]["YValue"]);
                    else
                        windowCost = windowCost - Convert.ToDouble(graphPricingData.Rows[row - 1]["YValue"]) - Convert.ToDouble(graphPricingData.Rows[row + numberOfRowsSummed - 2]["YValue"])
                                          * lastRowFraction + Convert.ToDouble(graphPricingData.Rows[row + numberOfRowsSummed - 2]["YValue"]) + Convert.ToDouble(graphPricingData.Rows[row + numberOfRowsSummed - 1]["YValue"]) * lastRowFraction;

                    if (windowCost < runningMin)
                    {
                        runningMin = windowCost;
                        bestStartRow = row;
                    }
                    totalWindowCost += windowCost;
                }

                DataRow[] rows = new DataRow[numberOfRowsSummed];

                for (int i = 0; i < numberOfRowsSummed; i++)
                {
                    // Rows are copied at full price; the fractional weight used in the search is
                    // not applied to the charted values.
                    rows[i] = graphPricingData.Rows[bestStartRow + i];
                }

                addRows(resultPricingData, rows);
            }
            else
            {
                // Non-contiguous runs simply take the cheapest rows in price order, so their times
                // may be scattered and the chart is not in time order.
                DataRow[] rows = graphPricingData.Select("", "YValue ASC");
                addRows(resultPricingData, rows, 0, numberOfRowsSummed);
            }

            // resultPricingData now contains the half hour start times for the selected block of time

            // half of MWh/(hrs per widget) gives MWh per half hour
            double mwhFactor = prodRow.MWhPerWidget / prodRow.HoursPerWidget;
            // Each price becomes the cost of one half hour of running: price times half an hour
            // times MWh per hour of one unit. For example 2 MWh per unit over 4 hours is 0.5 MW,
            // so a $100 price gives $25.
            foreach (DataRow dRow in resultPricingData.Rows)
                dRow[1] = Convert.ToDouble(dRow[1]) * 0.5 * mwhFactor;

            // generate a new AnalysisSeries with the new data
            string name = ppInput.Load.LoadId + "-" + ppInput.NumWidgets.ToString() + "-" + ppInput.WidgetType + "-" + ppInput.StartDate.ToString() + "-" + ppInput.EndDate.ToString();
            // Only contiguous results are drawn as an area, and only when the setting is on;
            // everything else is drawn as points.
            AnalysisSeriesType type = AnalysisSettings.PlanningViewAsArea && ppInput.Contiguous ? AnalysisSeriesType.AREA : AnalysisSeriesType.POINTS;
            SeriesParameters sp = new SeriesParameters(name, type, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00", "Trading period", "Cost per " + ppInput.WidgetType + " per trading period");
            AnalysisSeries s = new AnalysisSeries(ppInput, resultPricingData, sp, true);

            AnalysisSeriesGroup sg = new AnalysisSeriesGroup(NAME);
            sg.Add(s);

            sgs.Add(sg);

            return sgs;
        }

        /// <summary>
        /// Adds the returned SeriesCollection to each of the graphs.
        /// </summary>
        /// <param name="input">The data used to perform the calculations.</param>
        /// <param name="graphs">The ArrayList of usrc_AnalyserCharts</param>
        public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
        {
            // One empty SeriesCollection per chart, in the same order as graphs.
            ArrayList series = new ArrayList();

            foreach (usrc_AnalyserChart aChart in graphs)
            {
                series.Add(new SeriesCollection(aChart.chtChart.Chart));

            }

            return series;
        }

        protected DataTable GetMLFPredispatchPrice(string conPointId, DateTime start, DateTime end)
        {
            // create the query string
            string query = "TSV_MLFAdjustedPredispatchPrice";

            Dictionary<string, object> ht = new Dictionary<string, object>();
            ht.Add("StartDate", start);
            ht.Add("EndDate", end);
            ht.Add("ConPointId", conPointId);

            // create a DataTable to hold the data
            DataTable data = new DataTable();
            data.Columns.Add("XValue", typeof(DateTime));
            data.Columns.Add("YValue", typeof(double));
            // XValue is the primary key, so each half-hour start time appears at most once.
            data.PrimaryKey = new DataColumn[1] { data.Columns["XValue"] };

            // get the data from the db
            DataAccessManager.ReadData(query, data, ht);
            // Runs after the read so the completeness check sees the rows returned for the whole
            // range.
            CheckDataComplete(data, start, end);

            return data;
        }

        protected DataTable GetMLFSensitivities(string scenario, string conPointId, DateTime start, DateTime end)
        {
            // create the query string
            string query = "TSV_MLFPredispatchPriceSensitivities";

            Dictionary<string, object> ht = new Dictionary<string, object>();
            ht.Add("StartDate", start);
            ht.Add("EndDate", end);
            ht.Add("ConPointId", conPointId);
            // Sends the name of the sensitivity column to read, which is one of the strings chosen
            // in Calculate.
            ht.Add("Column", scenario);

            // create a DataTable to hold the data
            DataTable data = new DataTable();
            data.Columns.Add("XValue", typeof(DateTime));
            data.Columns.Add("YValue", typeof(double));
            data.PrimaryKey = new DataColumn[1] { data.Columns["XValue"] };

            // get the data from the db
            DataAccessManager.ReadData(query, data, ht);
            CheckDataComplete(data, start, end);

            return data;
        }
    }
}
