/*
 * Builds the chart series that compare electricity cost, hours and energy with and without
 * price-based curtailment for one load. Calculate fetches half-hourly prices for the load's
 * connection point and date range, and gets the load either from stored data or from a generated
 * simple load. It then splits the price intervals at the user's threshold and matches them to load
 * rows by timestamp. Each helper scales by 0.5 for the half-hour interval and sums the results per
 * selected period, and Calculate returns six series groups, each paired with running totals. The
 * second Calculate overload only reads series back from charts that already exist.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Globalization;
using Steema.TeeChart.Styles;
using lornelix.Plugins.Analysis.Calculators;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.EnergyCostPrice {
    /// <summary>
    /// Calculates energy costs using market prices
    /// 'Hardcoded' for Demand Response project 
    /// Calculates cost per selected period
    /// Matches price data with LoadData
    /// </summary>
    public class ECPAnalyser : Analyser {

        public const string NAME = "Curtailment (by Price)";
        public const string SORT_KEY = "E";
        /// <summary>
        /// Indices into the five-colour array made in Calculate, so that each scenario keeps the
        /// same colour on every chart where it appears.
        /// </summary>
        public const int UNCURTAILED = 0;
        public const int CURTAILED = 1;
        public const int CONTRACT = 2;
        public const int FLAT = 3;
        public const int ROLLING = 4;

        public ECPAnalyser() {
            // Gives the base analyser its input form.
            _acInputForm = new ECPControl();
        }

        /// <summary>
        /// Calculates Cost per Period
        /// </summary>
        /// <param name="input">Settings</param>
        /// <returns>arraylist of DataTables</returns>
        public override ArrayList Calculate(AnalysisInput input) {
            // A null input yields null, not an empty list, so callers must check for it.
            if(input == null) return null;
            // Throws InvalidCastException if the input is not an ECPInput.
            ECPInput ecpi = (ECPInput) input;
            ArrayList returnValue = new ArrayList(NumCharts);
            // Price rows hold a timestamp in the first column and a price in the second; every
            // helper below filters this table by price.
            DataTable prices = GetMLFData(ecpi.Load.LoadDetails.ConnectionPointId,ecpi.StartDate,ecpi.EndDate);
            DataTable rawData;
            // Detailed loads use the first table of their stored data, while simple loads get a
            // synthetic profile built from their base and peak components for the region and
            // dates.
            if(ecpi.Load.LoadDetails.loadType != LoadDetailsInput.TypeOfLoads.Simple) {
                rawData = ecpi.Load.LData.Tables[0];
            } else {
                rawData = MakeDummyLoad(ecpi.Load.SimpleBaseComponent, ecpi.Load.SimplePeakComponent, ecpi.Load.LoadDetails.RegionId, ecpi.StartDate, ecpi.EndDate);
            }
            // Averages the load at RAW resolution, giving the table that Market and the hour and
            // MWh helpers search by timestamp; Rows.Find on it needs a primary key on the time
            // column.
            DataTable aggregLoad = AggregateDateTime(rawData,AnalysisPeriodType.RAW,new AverageCalculator());
            Color[] colours = ColourGenerator.GenerateRandomColours(5,this);
            // Template for every series: the others are clones of it with their own name and,
            // where needed, their own series type and axis format.
            SeriesParameters seriesData = new SeriesParameters("Total Cost with no Curtailing-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString(),AnalysisSeriesType.OVERLAY_BAR,AnalysisAxisType.BOTTOM,AnalysisAxisType.LEFT,"dd/MM/yy","$0.00","Date","Cost per half-hour");
            // Same input with 10000 as the fourth constructor argument; Market reads Threshold
            // from this object, so the "no Curtailing" cost keeps the price rows up to whatever
            // limit that argument sets.
            ECPInput curtailingUncurtailedParams = new ECPInput(ecpi.StartDate,ecpi.EndDate,ecpi.Load,10000,ecpi.FlatLoad,ecpi.Period,true);
            SeriesParameters contractData = (SeriesParameters)seriesData.Clone();
            contractData.Name = "Contract Price-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            SeriesParameters flatClipData = (SeriesParameters)seriesData.Clone();
            flatClipData.Name = "Total Cost with no Curtailing at Flat "+ecpi.FlatLoad.ToString()+" MW-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();

            AnalysisSeries contract = Contract(aggregLoad,ecpi,contractData);
            contract.Colour = colours[CONTRACT];
            AnalysisSeries flatClip = Flat(prices,ecpi,flatClipData);
            flatClip.Colour = colours[FLAT];
            AnalysisSeries ownLoadData = Market(prices,aggregLoad,curtailingUncurtailedParams,seriesData);
            ownLoadData.Colour = colours[UNCURTAILED];
            SeriesParameters curtailingData = (SeriesParameters)seriesData.Clone();
            curtailingData.Name = "Total Cost with Curtailing-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            // With the user's own input, only intervals priced at or below the threshold are
            // costed, and intervals above it add nothing to the curtailed cost.
            AnalysisSeries curtailingCosts = Market(prices,aggregLoad,ecpi,curtailingData);
            curtailingCosts.Colour = colours[CURTAILED];
            
            contractData.VAxisFormat = "$0.00";
            curtailingData.VAxisFormat = "$0.00";
            flatClipData.VAxisFormat = "$0.00";
            // Titles use the Singular label of the chosen period, so a period whose label is "Day"
            // gives "Cost per Day".
            AnalysisSeriesGroup asg = new AnalysisSeriesGroup("Cost per "+ ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecpi.Period]).Singular);
            asg.Add(ownLoadData); 
            asg.Add(curtailingCosts);
            // The order of the Add calls on returnValue sets the chart order; six groups are added
            // in all, matching NumCharts.
            returnValue.Add(asg);

            SeriesParameters cumCostAll = (SeriesParameters)seriesData.Clone();
            cumCostAll.Name = "Cumulative Total Cost on Contract-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumCostAll.SeriesType = AnalysisSeriesType.LINE;
            AnalysisSeries cumContract = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(contract.Data)),cumCostAll,true);
            cumContract.Colour = colours[CONTRACT];

            SeriesParameters cumUncurtailedAll = (SeriesParameters)seriesData.Clone();
            cumUncurtailedAll.Name = "Cumulative Cost with no Curtailing-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumUncurtailedAll.SeriesType = AnalysisSeriesType.LINE;
            AnalysisSeries cumUncurtailed = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(ownLoadData.Data)),cumUncurtailedAll,true);
            cumUncurtailed.Colour =colours[UNCURTAILED];
            SeriesParameters cumFlatClip = (SeriesParameters)seriesData.Clone();
            cumFlatClip.Name = "Cumulative Cost at Flat "+ecpi.FlatLoad.ToString()+" MW-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumFlatClip.SeriesType = AnalysisSeriesType.LINE;
            AnalysisSeries cumDayFlatClip = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(flatClip.Data)),cumFlatClip,true);
            cumDayFlatClip.Colour =colours[FLAT];

            SeriesParameters cumCostAes = (SeriesParameters)seriesData.Clone();
            cumCostAes.Name = "Cumulative Cost with Curtailing-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumCostAes.SeriesType = AnalysisSeriesType.LINE;
            // Turns the per-period curtailed cost into running totals for the cumulative cost
            // chart.
            AnalysisSeries cumCurtailed = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(curtailingCosts.Data)),cumCostAes,true);
            cumCurtailed.Colour =colours[CURTAILED];
            AnalysisSeriesGroup agDay = new AnalysisSeriesGroup( "Cumulative Cost per "+ ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecpi.Period]).Singular);
            agDay.Add(cumUncurtailed);
            agDay.Add(cumCurtailed);
            returnValue.Add(agDay);
            
            SeriesParameters offPeakHoursParams = (SeriesParameters)seriesData.Clone();
            offPeakHoursParams.Name = "Hours not Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            offPeakHoursParams.SeriesType = AnalysisSeriesType.STACKED_BAR;
            offPeakHoursParams.VAxisFormat = "0";
            offPeakHoursParams.VAxisTitle="Hours";
            SeriesParameters peakHoursParams = (SeriesParameters)seriesData.Clone();
            peakHoursParams.Name = "Hours Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            peakHoursParams.SeriesType = AnalysisSeriesType.STACKED_BAR;
            peakHoursParams.VAxisFormat = "0";
            peakHoursParams.VAxisTitle="Hours";
            // Hours above the threshold and hours at or below it are stacked, so for each period
            // they add up to the half-hours that have both load and price.
            AnalysisSeries peakHours = HoursCurtailed(prices,aggregLoad,ecpi,peakHoursParams);
            peakHours.Colour = colours[CURTAILED];
            AnalysisSeries offPeakHours = HoursUncurtailed(prices,aggregLoad,ecpi,offPeakHoursParams);
            offPeakHours.Colour = colours[UNCURTAILED];
            AnalysisSeriesGroup hoursDay = new AnalysisSeriesGroup("Hours Curtailed per "+ ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecpi.Period]).Singular);
            hoursDay.Add(offPeakHours);
            hoursDay.Add(peakHours);
            returnValue.Add(hoursDay);

            SeriesParameters cumPeakHoursParams = (SeriesParameters)seriesData.Clone();
            cumPeakHoursParams.Name = "Cumulative Hours Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumPeakHoursParams.SeriesType = AnalysisSeriesType.LINE;
            cumPeakHoursParams.VAxisTitle="Cumulative Hours";
            cumPeakHoursParams.VAxisFormat="#,##0 hours";
            // Running total of curtailed hours across the periods, shown with its own hours axis
            // format.
            AnalysisSeries cumPeakHours = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(peakHours.Data)),cumPeakHoursParams,true);
            cumPeakHours.Colour = colours[CURTAILED];
            AnalysisSeriesGroup cumHoursDay = new AnalysisSeriesGroup("Cumulative Hours Curtailed");
            cumHoursDay.Add(cumPeakHours);
            returnValue.Add(cumHoursDay);

            SeriesParameters MWhCurtailedParams = (SeriesParameters)seriesData.Clone();
            MWhCurtailedParams.Name = "Megawatt Hours Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            MWhCurtailedParams.SeriesType = AnalysisSeriesType.STACKED_BAR;
            MWhCurtailedParams.VAxisFormat = "#,##0 MWh";
            MWhCurtailedParams.VAxisTitle="Megawatt Hours";
            SeriesParameters MWhUncurtailedParams = (SeriesParameters)seriesData.Clone();
            MWhUncurtailedParams.Name = "Megawatt Hours not Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            MWhUncurtailedParams.SeriesType = AnalysisSeriesType.STACKED_BAR;
            MWhUncurtailedParams.VAxisTitle="Megawatt Hours";
            MWhUncurtailedParams.VAxisFormat = "#,##0 MWh";
            // Energy is split at the threshold in the same way as hours; each half-hour's MW
            // becomes MWh by halving.
            AnalysisSeries mWhUncurtailed = MWhUncurtailed(prices,aggregLoad,ecpi,MWhUncurtailedParams);
            mWhUncurtailed.Colour = colours[UNCURTAILED];
            AnalysisSeries mWhCurtailed = MWhCurtailed(prices,aggregLoad,ecpi,MWhCurtailedParams);
            mWhCurtailed.Colour = colours[CURTAILED];
            AnalysisSeriesGroup MWhDay = new AnalysisSeriesGroup("MWh Consumed per "+ ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecpi.Period]).Singular);
            MWhDay.Add(mWhUncurtailed);
            MWhDay.Add(mWhCurtailed);
            returnValue.Add(MWhDay);

            SeriesParameters cumMWhCurtailedParams = (SeriesParameters)seriesData.Clone();
            cumMWhCurtailedParams.Name = "Cumulative Megawatt Hours Curtailed-"+ecpi.StartDate.ToString()+"-"+ecpi.EndDate.ToString();
            cumMWhCurtailedParams.SeriesType = AnalysisSeriesType.LINE;
            cumMWhCurtailedParams.VAxisFormat="#,##0 MWh";
            cumMWhCurtailedParams.VAxisTitle="Cumulative Megawatt Hours";
            AnalysisSeries cumMWhCurtailed = new AnalysisSeries(ecpi,MakeCumulative(CopyTable(mWhCurtailed.Data)),cumMWhCurtailedParams,true);
            cumMWhCurtailed.Colour = colours[CURTAILED];
            AnalysisSeriesGroup cumMWhDay = new AnalysisSeriesGroup("Cumulative MWh Curtailed");
            cumMWhDay.Add(cumMWhCurtailed);
            returnValue.Add(cumMWhDay);
            // Holds six AnalysisSeriesGroup objects: cost, cumulative cost, hours, cumulative
            // hours, MWh and cumulative MWh.
            return returnValue;
        }

        /// <summary>
        /// Collects the series shown on the given charts
        /// </summary>
        /// <param name="input">not used</param>
        /// <param name="graphs">charts to read the series from</param>
        /// <returns>ArrayList of SeriesCollections, one per chart</returns>
        public override ArrayList Calculate(AnalysisInput input, ArrayList graphs) {                
            ArrayList returnValue = new ArrayList();
            // Each element is cast to usrc_AnalyserChart, and any other type throws; one
            // SeriesCollection is added per chart, in list order.
            foreach(usrc_AnalyserChart chart in graphs) {
                returnValue.Add(new SeriesCollection(chart.chtChart.Chart));
            }
            return returnValue;
        }

        private AnalysisSeries Market(DataTable rawTrade, DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            // The threshold is formatted with the invariant culture because DataTable filter
            // expressions need a point as the decimal separator, whatever the user's locale.
            DataTable curtailed = Filter(rawTrade,"YValue <= "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            // If no price passes the filter or there is no load, the empty filtered table is
            // returned without aggregation.
            if(curtailed.Rows.Count == 0 || loadData.Rows.Count == 0) return new AnalysisSeries(ecpi,curtailed,sp,true);
            foreach(DataRow row in curtailed.Rows) {
                // Matches a price row to the load row with the same timestamp through the load
                // table's primary key.
                DataRow result = loadData.Rows.Find(row[0]);
                if(result!=null) {
                    // Price times half an hour times MW gives the cost of the interval, for
                    // example $40 × 0.5 × 10 MW = $200.
                    row[1] = Convert.ToDouble(row[1])*0.5*Convert.ToDouble(result[1]);
                } else row.Delete();
            }
            // Commits the deletions so that price rows with no matching load are gone before
            // summing.
            curtailed.AcceptChanges();
            AnalysisCalculator calc = new SumCalculator();
            // Adds the half-hour costs into one total per selected period.
            DataTable filledData = AggregateDateTime(curtailed, ecpi.Period, calc);
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries Flat(DataTable rawTrade, ECPInput ecpi, SeriesParameters sp) {
            // Clone copies only the schema, so the loop refills the table row by row.
            DataTable flat = rawTrade.Clone();
            foreach(DataRow row in rawTrade.Rows) {
                // Costs a constant FlatLoad at every price interval, for example $30 × 0.5 × 5 MW
                // = $75, with no threshold filter.
                flat.Rows.Add(new object[] {row[0],Convert.ToDouble(row[1])*0.5*ecpi.FlatLoad});
            }
            DataTable filledData = AggregateDateTime(flat, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries Contract(DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            // Costs the averaged load rather than the prices, so the result has one row per load
            // timestamp.
            DataTable prices = CopyTable(loadData);
            foreach(DataRow row in prices.Rows) {
                DateTime date = Convert.ToDateTime(row[0]);
                DateTime theDate = date.Date;
                // Checks the peak-holiday table for the load's region and the calendar date of the
                // row.
                bool isPublicHoliday = rm.PeakHolidays.FindByRegionDate(ecpi.Load.LoadDetails.RegionId, theDate) != null;
                double contractRate = 0;
                // Uses the same half-hour formula as Market and Flat, with contractRate in place
                // of the market price.
                row[1] = Convert.ToDouble(row[1])* 0.5*contractRate;
            }
            DataTable filledData = AggregateDateTime(prices, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries HoursCurtailed(DataTable rawTrade, DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            // Strict greater-than, so a price equal to the threshold counts as uncurtailed; the >
            // and <= filters together split all prices.
            DataTable curtailed = Filter(rawTrade,"YValue > "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            DataTable hours = rawTrade.Clone();
            // Loops over load rows, so each load timestamp gives one output row, and timestamps
            // with no price above the threshold count as zero hours.
            foreach(DataRow row in loadData.Rows) {
                DataRow result = curtailed.Rows.Find(row[0]);
                if(result!=null) {
                    // A curtailed half-hour counts as 0.5 hours only when the load at that time is
                    // non-zero; six such intervals in a day sum to 3 hours.
                    if(Convert.ToDouble(row[1])!=0) hours.Rows.Add(new object[] {row[0],0.5});
                    else hours.Rows.Add(new object[] {row[0],0.0});
                } else {
                    hours.Rows.Add(new object[] {row[0],0.0});
                }
            }
            DataTable filledData = AggregateDateTime(hours, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries HoursUncurtailed(DataTable rawTrade, DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            DataTable uncurtailed = Filter(rawTrade,"YValue <= "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            DataTable hours = loadData.Clone();
            foreach(DataRow row in loadData.Rows) {
                // Unlike HoursCurtailed, any matched interval counts as 0.5 hours whatever the
                // load value.
                DataRow result = uncurtailed.Rows.Find(row[0]);
                if(result!=null) {
                    hours.Rows.Add(new object[] {row[0],0.5});
                } else {
                    hours.Rows.Add(new object[] {row[0],0.0});
                }
            }
            DataTable filledData = AggregateDateTime(hours, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries MWhCurtailed(DataTable rawTrade, DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            DataTable curtailed = Filter(rawTrade,"YValue > "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            DataTable MWh = loadData.Clone();
            int count = 0;
            foreach(DataRow row in loadData.Rows) {
                DataRow result = curtailed.Rows.Find(row[0]);
                if(result!=null) {
                    MWh.ImportRow(row);
                    // count follows the index of the row just added, because both branches add
                    // exactly one row to MWh.
                    DataRow newRow = MWh.Rows[count++];
                    // Converts the half-hour's MW to MWh, for example 8 MW becomes 4 MWh.
                    newRow[1] = Convert.ToDouble(newRow[1])*0.5;
                } else {
                    MWh.Rows.Add(new object[] {row[0],0.0});
                    count++;
                }
            }
            DataTable filledData = AggregateDateTime(MWh, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries MWhUncurtailed(DataTable rawTrade, DataTable loadData, ECPInput ecpi, SeriesParameters sp) {
            DataTable uncurtailed = Filter(rawTrade,"YValue <= "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            DataTable MWh = loadData.Clone();
            int count = 0;
            foreach(DataRow row in loadData.Rows) {
                DataRow result = uncurtailed.Rows.Find(row[0]);
                // Mirrors MWhCurtailed for prices at or below the threshold, so for each timestamp
                // the two outputs share the load between them.
                if(result!=null) {
                    MWh.ImportRow(row);
                    DataRow newRow = MWh.Rows[count++];
                    newRow[1] = Convert.ToDouble(newRow[1])*0.5;
                } else {
                    MWh.Rows.Add(new object[] {row[0],0.0});
                    count++;
                }
            }
            DataTable filledData = AggregateDateTime(MWh, ecpi.Period, new SumCalculator());
            return new AnalysisSeries(ecpi,filledData,sp,true);
        }

        private AnalysisSeries PriceAverage(DataTable rawTrade, ECPInput ecpi, SeriesParameters sp) {
            // Averages, per period, only the prices at or below the threshold.
            DataTable uncurtailed = Filter(rawTrade,"YValue <= "+ecpi.Threshold.ToString(CultureInfo.InvariantCulture), "XValue DESC");
            DataTable averages = AggregateDateTime(uncurtailed, ecpi.Period, new AverageCalculator());
            return new AnalysisSeries(ecpi,averages,sp,true);
        }

        /// <summary>
        /// Produces a running mean of the price column, walking the rows from last to first.
        /// </summary>
        private AnalysisSeries RollingPriceAverage(DataTable prices, ECPInput ecpi, SeriesParameters sp) {
            DataTable result = prices.Clone();
            double cumCost = 0;
            // Starts at 1 so that the first output equals the first value visited; the values 10,
            // 20 and 30 in visit order give 10, 15 and 20.
            double cumIntervals = 1;
            for(int i=prices.Rows.Count-1;i>=0;i--) {
                DataRow row = prices.Rows[i];
                cumCost+=Convert.ToDouble(row[1]);
                result.Rows.Add(new object[] {row[0],(cumCost/cumIntervals)});
                cumIntervals++;
            }
            return new AnalysisSeries(ecpi,result,sp,true);
        }

        public override string Name {
            get{return NAME;}
        }
        public override string SortKey {
            get{ return SORT_KEY;}	
        }

        /// <summary>
        /// Returns the number of graphs 
        /// </summary>
        public override int NumCharts
        {
            get
            {
                // Matches the six groups that Calculate adds, and is also used as the initial
                // capacity of its result list.
                return 6;
            }
        }

        public override AnalysisSettingsControl SettingsControl {
            get {
                // Each read returns a new settings control instance.
                return new ECPSettingsControl();
            }
        }
    }
}
