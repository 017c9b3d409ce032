/*
 * Builds the curtailment-by-time charts for one load over a date range, costing energy when the
 * highest-priced rows of each period are skipped and comparing that with no curtailment, a flat
 * load and a contract series. Calculate fetches the price rows and a load table, then hands both
 * to private helpers. Each helper filters prices with RemoveWorstFilter or KeepWorstFilter,
 * matches rows to load by timestamp, scales load by 0.5 and sums per period. Cumulative series are
 * built from copies of those per-period tables. The colour constants index one shared colour
 * array, so a scenario keeps its colour in every group.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using lornelix.Plugins;
using lornelix.Plugins.Analysis.Calculators;
using lornelix.Plugins.Analysis.Filters;
using lornelix.Plugins.Analysis.EnergyCostTime;
using lornelix.Plugins.LoadProfiles;


namespace lornelix.Plugins.Analysis.EnergyCostTime
{
	/// <summary>
	/// Calculate casts its input to ECTInput, so the form set in the constructor must produce that
	/// type.
	/// </summary>
	public class ECTAnalyser : Analyser
	{
		public const string NAME = "Curtailment (by Time)";
		public const string SORT_KEY = "F";

		/// <summary>
		/// These constants index the five-colour array made in Calculate. ROLLING is 4, the highest
		/// index that array of 5 allows.
		/// </summary>
		public const int UNCURTAILED = 0;
		public const int CURTAILED = 1;
		public const int CONTRACT = 2;
		public const int FLAT = 3;
		public const int ROLLING = 4;

		public ECTAnalyser()
			: base()
		{
			_acInputForm = new ECTControl();
		}

		public override ArrayList Calculate(AnalysisInput input)
		{
			// A null input gives null. Any input that is not an ECTInput throws on the cast below.
			if (input == null) return null;

			ECTInput ecti = (ECTInput)input;

			DataTable rawTradeData = GetMLFData(ecti.Load.LoadDetails.ConnectionPointId, ecti.StartDate, ecti.EndDate);

			DataTable loadData;
			// A simple load is built from its base and peak components over the range. Any other
			// load type uses the first table of its LData.
			if (ecti.Load.LoadDetails.loadType == lornelix.Plugins.LoadProfiles.LoadDetailsInput.TypeOfLoads.Simple)
			{
				loadData = MakeDummyLoad(ecti.Load.SimpleBaseComponent, ecti.Load.SimplePeakComponent, ecti.Load.LoadDetails.RegionId, ecti.StartDate, ecti.EndDate);
			}
			else
			{
				loadData = ecti.Load.LData.Tables[0];
			}
			// The RAW average gives one load value per timestamp. The helpers look up this table
			// by timestamp with Rows.Find.
			DataTable aggregatedLoad = AggregateDateTime(loadData, AnalysisPeriodType.RAW, new AverageCalculator());

			ArrayList results = new ArrayList(NumCharts);

			// Empty price or load data yields null rather than an empty list. The check comes
			// after the load has been aggregated, so that work still runs on empty input.
			if (rawTradeData.Rows.Count == 0 || loadData.Rows.Count == 0) return null;


			#region Market Series
			// Series names join the load id, the period, the curtailment to two decimals and both
			// dates.
			string setName = "Total Cost With Curtailing-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			SeriesParameters templateMarket = new SeriesParameters(setName, AnalysisSeriesType.OVERLAY_BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00", "Date", "Total Cost");

			// One colour per constant, from UNCURTAILED (0) to ROLLING (4).
			Color[] marketColours = lornelix.Plugins.Analysis.ColourGenerator.GenerateRandomColours(5, this);
			AnalysisSeries curtailedCost = Market(rawTradeData, aggregatedLoad, ecti, templateMarket);
			curtailedCost.Colour = marketColours[CURTAILED];

			String setName2 = "Total Cost With no Curtailing-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			SeriesParameters templateMarket2 = (SeriesParameters)(templateMarket.Clone());
			templateMarket2.Name = setName2;
			// The same input with curtailment 0. RemoveWorstFilter then drops 0 rows, so every
			// price row is costed.
			ECTInput uncurtailedInput = new ECTInput(ecti.StartDate, ecti.EndDate, ecti.Load, 0, ecti.FlatLoad, ecti.Period, true);
			AnalysisSeries uncurtailedCost = Market(rawTradeData, aggregatedLoad, uncurtailedInput, templateMarket2);
			uncurtailedCost.Colour = marketColours[UNCURTAILED];


			String setName3 = "Contract Price-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			SeriesParameters templateMarket3 = (SeriesParameters)(templateMarket.Clone());
			templateMarket3.Name = setName3;
			AnalysisSeries contractCost = Contract(aggregatedLoad, ecti, templateMarket3);
			contractCost.Colour = marketColours[CONTRACT];

			String setName4 = "Total Cost with no Curtailing at Flat " + ecti.FlatLoad.ToString() + " MW-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			SeriesParameters templateMarket4 = (SeriesParameters)(templateMarket.Clone());
			templateMarket4.Name = setName4;
			AnalysisSeries flatCost = Flat(rawTradeData, ecti, templateMarket4);
			flatCost.Colour = marketColours[FLAT];

			// Each group title uses the Singular name that the period mapper gives the chosen
			// period.
			AnalysisSeriesGroup costGroup = new AnalysisSeriesGroup("Cost per " + ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecti.Period]).Singular);
			// The contract series appears in both cost groups only when TimeCurtailViewContract is
			// set. The other three series are always added.
			if (AnalysisSettings.TimeCurtailViewContract)
			{
				costGroup.Add(contractCost);
			}
			costGroup.Add(flatCost);
			costGroup.Add(uncurtailedCost);
			costGroup.Add(curtailedCost);

			results.Add(costGroup);
			#endregion


			#region Cumulative Costs
			SeriesParameters templateMarketC = (SeriesParameters)(templateMarket.Clone());
			templateMarketC.Name = "Cumulative Cost with Curtailing at Flat " + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateMarketC.SeriesType = AnalysisSeriesType.LINE;

			// CopyTable keeps curtailedCost.Data apart from the running totals made by MakeCumulative.
			AnalysisSeries cumCurtailedCost = new AnalysisSeries(ecti, MakeCumulative(CopyTable(curtailedCost.Data)), templateMarketC, true);
			cumCurtailedCost.Colour = marketColours[CURTAILED];

			SeriesParameters templateMarket2C = (SeriesParameters)(templateMarketC.Clone());
			templateMarket2C.Name = "Cumulative Cost With no Curtailing-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			AnalysisSeries cumUncurtailedCost = new AnalysisSeries(uncurtailedInput, MakeCumulative(CopyTable(uncurtailedCost.Data)), templateMarket2C, true);
			cumUncurtailedCost.Colour = marketColours[UNCURTAILED];

			SeriesParameters templateMarket3C = (SeriesParameters)(templateMarketC.Clone());
			templateMarket3C.Name = "Cumulative Contract Price-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			AnalysisSeries cumContractCost = new AnalysisSeries(ecti, MakeCumulative(CopyTable(contractCost.Data)), templateMarket3C, true);
			cumContractCost.Colour = marketColours[CONTRACT];

			SeriesParameters templateMarket4C = (SeriesParameters)(templateMarketC.Clone());
			templateMarket4C.Name = "Cumulative Cost with no Curtailing at Flat " + ecti.FlatLoad.ToString() + " MW-" + ecti.Period.ToString() + "-" + ecti.Curtailment.ToString("0.00") + "-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			AnalysisSeries cumFlatCost = new AnalysisSeries(ecti, MakeCumulative(CopyTable(flatCost.Data)), templateMarket4C, true);
			cumFlatCost.Colour = marketColours[FLAT];

			AnalysisSeriesGroup cumCostGroup = new AnalysisSeriesGroup("Cumulative Cost per " + ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecti.Period]).Singular);
			if (AnalysisSettings.TimeCurtailViewContract)
			{
				cumCostGroup.Add(cumContractCost);
			}
			cumCostGroup.Add(cumFlatCost);
			cumCostGroup.Add(cumUncurtailedCost);
			cumCostGroup.Add(cumCurtailedCost);
			results.Add(cumCostGroup);
			#endregion

			#region Variability
			// A single series where X is the hours curtailed and Y is the average cost per period.
			AnalysisSeriesGroup variabilityGroup = new AnalysisSeriesGroup("Average Cost per " + ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecti.Period]).Singular + " When Curtailing up to " + ecti.Curtailment.ToString() + " Hours");
			variabilityGroup.Add(DoVariability(rawTradeData, aggregatedLoad, ecti));
			results.Add(variabilityGroup);

			#endregion

			#region MWh

			// The MWh templates start from the cost template and replace only the name, chart type
			// and vertical axis.
			SeriesParameters templateMWhCurtailed = (SeriesParameters)(templateMarket.Clone());
			templateMWhCurtailed.Name = "MWh Curtailed-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateMWhCurtailed.SeriesType = AnalysisSeriesType.STACKED_BAR;
			templateMWhCurtailed.VAxisFormat = "#,##0.00MWh";
			templateMWhCurtailed.VAxisTitle = "Megawatt Hours";

			SeriesParameters templateMWhNotCurtailed = (SeriesParameters)(templateMarket.Clone());
			templateMWhNotCurtailed.Name = "MWh not Curtailed-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateMWhNotCurtailed.SeriesType = AnalysisSeriesType.STACKED_BAR;
			templateMWhNotCurtailed.VAxisTitle = "Megawatt Hours";
			templateMWhNotCurtailed.VAxisFormat = "#,##0.00MWh";

			AnalysisSeries mwhUncurtailed = MWhUncurtailed(rawTradeData, aggregatedLoad, ecti, templateMWhNotCurtailed);
			mwhUncurtailed.Colour = marketColours[UNCURTAILED];
			// The curtailed and uncurtailed MWh series are stacked in the same group.
			AnalysisSeries mwhCurtailed = MWhCurtailed(rawTradeData, aggregatedLoad, ecti, templateMWhCurtailed);
			mwhCurtailed.Colour = marketColours[CURTAILED];

			AnalysisSeriesGroup mwhGroup = new AnalysisSeriesGroup("MWh Consumed per " + ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecti.Period]).Singular);
			mwhGroup.Add(mwhUncurtailed); mwhGroup.Add(mwhCurtailed);
			results.Add(mwhGroup);

			SeriesParameters templateCumMWhCurtailed = (SeriesParameters)(templateMarket.Clone());
			templateCumMWhCurtailed.Name = "Cumulative MWh Curtailed-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateCumMWhCurtailed.SeriesType = AnalysisSeriesType.LINE;
			templateCumMWhCurtailed.VAxisFormat = "#,##0.00MWh";
			templateCumMWhCurtailed.VAxisTitle = "Cumulative Megawatt Hours";
			// The curtailed MWh is accumulated from a copy, so mwhCurtailed.Data keeps its
			// per-period values.
			AnalysisSeries cumMwhCurtailed = new AnalysisSeries(ecti, MakeCumulative(CopyTable(mwhCurtailed.Data)), templateCumMWhCurtailed, true);
			cumMwhCurtailed.Colour = marketColours[CURTAILED];

			AnalysisSeriesGroup cumMwhGroup = new AnalysisSeriesGroup("Cumulative MWh Curtailed");
			cumMwhGroup.Add(cumMwhCurtailed);
			results.Add(cumMwhGroup);
			#endregion

			#region Average

			SeriesParameters templateAverage = (SeriesParameters)(templateMarket.Clone());
			templateAverage.Name = "Average $/MWh-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateAverage.SeriesType = AnalysisSeriesType.BAR;
			templateAverage.VAxisTitle = "Average Price";
			templateAverage.VAxisFormat = "$0.00";
			AnalysisSeries priceAverage = PriceAverage(rawTradeData, ecti, templateAverage);
			priceAverage.Colour = marketColours[CURTAILED];

			SeriesParameters templateRollingAverage = (SeriesParameters)(templateMarket.Clone());
			templateRollingAverage.Name = "Rolling Average $/MWh-" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			templateRollingAverage.SeriesType = AnalysisSeriesType.LINE;
			templateRollingAverage.VAxisFormat = "$0.00";
			templateRollingAverage.VAxisTitle = "Average Price";
			// The rolling average is computed from the per-period averages, not from the raw
			// prices.
			AnalysisSeries rollingPriceAverage = RollingPriceAverage(priceAverage.Data, ecti, templateRollingAverage);
			rollingPriceAverage.Colour = marketColours[ROLLING];

			AnalysisSeriesGroup priceAverageGroup = new AnalysisSeriesGroup("Average Price each " + ((EnumMap)AnalysisPeriodMapper.EnumMapList[ecti.Period]).Singular);
			priceAverageGroup.Add(priceAverage);
			// The rolling average is added only when the setting asks for it. priceAverage is always
			// shown.
			if (AnalysisSettings.TimeCurtailViewRollingAverage)
			{
				priceAverageGroup.Add(rollingPriceAverage);
			}
			results.Add(priceAverageGroup);
			#endregion
			return results;
		}
		/// <summary>
		/// This overload ignores input. It wraps each chart's TeeChart chart in a new
		/// SeriesCollection, and every item in graphs must be a usrc_AnalyserChart for the loop
		/// cast to succeed.
		/// </summary>
		public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
		{
			ArrayList ret = new ArrayList();
			foreach(usrc_AnalyserChart chart in graphs)
			{
				ret.Add(new Steema.TeeChart.Styles.SeriesCollection(chart.chtChart.Chart));
			}
			return ret;
		}

		/// <summary>
		/// Repeats the Market costing for each half-hour step from 0 up to Curtailment. Each step
		/// drops i*2 rows, sums cost per period and averages those sums. Example: Curtailment 1.0
		/// gives steps 0, 0.5 and 1.0, which drop 0, 1 and 2 rows, so the result has three bars.
		/// </summary>
		private AnalysisSeries DoVariability(DataTable rawTrade, DataTable loadData, ECTInput ecti)
		{
			AnalysisCalculator calcAverage = new AverageCalculator();

			DataTable res = new DataTable();
			res.Columns.Add("XValue", typeof(Double));
			res.Columns.Add("YValue", typeof(Double));
			// Because the step is 0.5, a curtailment such as 1.2 stops at 1.0.
			for (double i = 0.0; i <= ecti.Curtailment; i = i + 0.5)
			{
				// do the calculations
				AnalysisFilter filter = new Filters.RemoveWorstFilter(rawTrade, (int)(i * 2.0));
				DataTable mcf = Filter(rawTrade, ecti.Period, filter);

				foreach (DataRow row in mcf.Rows)
				{
					// A price row with no load row at its timestamp costs 0.
					DataRow cRow = loadData.Rows.Find(row[0]);
					if (cRow != null)
					{
						double loadValue = Convert.ToDouble(cRow[1]);
						// The load value is halved before pricing, matching the doubling of hours
						// into a row count.
						double cons = loadValue * 0.5;

						double tradeValue = Convert.ToDouble(row[1]);
						double actualCost = tradeValue * cons;
						row[1] = actualCost;
					}
					else
					{
						row[1] = 0.0;
					}
				}

				// Costs are summed within each period, then averaged across periods.
				DataTable cost = AggregateDateTime(mcf, ecti.Period, new SumCalculator());
				double av = Aggregate(cost, calcAverage);
				res.Rows.Add(new object[] {i,av});
			}
			String setName2 = "Cost Curtailing up to " + ecti.Curtailment.ToString("0.00") + " hours-" + ecti.Load.LoadDetails.LoadId + "-" + ecti.Period.ToString() + "--" + ecti.StartDate.ToString() + "-" + ecti.EndDate.ToString();
			SeriesParameters templateVariability = new SeriesParameters(setName2, AnalysisSeriesType.BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "0.0 hours", "$0.00", "Number of hours curtailed", "Cost");



			return new AnalysisSeries(ecti, res, templateVariability, false);
		}


		/// <summary>
		/// Costs the load while skipping the Curtailment*2 highest-priced rows per period. Example:
		/// price 100 with load 20 gives 20*0.5*100 = 1000 for that row. Per-period sums are
		/// returned.
		/// </summary>
		private AnalysisSeries Market(DataTable rawTrade, DataTable loadData, ECTInput ecti, SeriesParameters sp)
		{

			// do the calculations
			AnalysisFilter rw = new Filters.RemoveWorstFilter(rawTrade, (int)(ecti.Curtailment * 2.0));
			DataTable mcf = Filter(rawTrade, ecti.Period, rw);

			for (int i = 0; i < mcf.Rows.Count; i++)
			{
				DataRow row = mcf.Rows[i];

				DataRow cRow = loadData.Rows.Find(row[0]);
				if (cRow != null)
				{
					double loadValue = Convert.ToDouble(cRow[1]);
					double cons = loadValue * 0.5;

					double tradeValue = Convert.ToDouble(row[1]);
					double actualCost = tradeValue * cons;
					row[1] = actualCost;
				}
				else
				{
					row[1] = 0.0;
				}
			}
			DataTable aggregatedTrades = AggregateDateTime(mcf, ecti.Period, new SumCalculator());

			return new AnalysisSeries(ecti, aggregatedTrades, sp, true);
		}

		private AnalysisSeries Flat(DataTable rawTrade, ECTInput ecti, SeriesParameters sp)
		{
			// Clone copies only the schema, so rawTrade itself is not changed.
			DataTable flatUnAggTrades = rawTrade.Clone();

			// now the flat bit
			foreach (DataRow row in rawTrade.Rows)
			{
				// Prices the flat load at every row with no filtering. Example: price 40 with
				// FlatLoad 10 gives 40*0.5*10 = 200.
				flatUnAggTrades.Rows.Add(new Object[] { row[0],
										Convert.ToDouble(row[1])* 0.5 * ecti.FlatLoad});
			}
			DataTable flatTrades = AggregateDateTime(flatUnAggTrades, ecti.Period, new SumCalculator());

			return new AnalysisSeries(ecti, flatTrades, sp, true);
		}

		private AnalysisSeries Contract(DataTable loadData, ECTInput ecti, SeriesParameters sp)
		{
			// Works on a copy, so the aggregated load shared with the other helpers is not
			// overwritten.
			DataTable rawContract = CopyTable(loadData);
			foreach (DataRow row in rawContract.Rows)
			{
				DateTime date = Convert.ToDateTime(row[0]);
				DateTime myDate = date.Date;
				Boolean peakDay = (rm.PeakHolidays.FindByRegionDate(ecti.Load.LoadDetails.RegionId, myDate) != null);
				double price = 0.0;

				// Each load value is scaled by 0.5 and by price, then the values are summed per
				// period.
				row[1] = Convert.ToDouble(row[1]) * 0.5 * price;
			}
			DataTable contractPurchases = AggregateDateTime(rawContract, ecti.Period, new SumCalculator());

			return new AnalysisSeries(ecti, contractPurchases, sp, true);
		}

		/// <summary>
		/// Counts the energy in the Curtailment*2 highest-priced rows of each period. Load at those
		/// timestamps counts at half its value, and every other load row adds 0. Every load
		/// timestamp therefore still appears before summing.
		/// </summary>
		private AnalysisSeries MWhCurtailed(DataTable tradingData, DataTable loadData, ECTInput ecti, SeriesParameters sp)
		{
			// do the calculations
			AnalysisFilter hmcf = new Filters.KeepWorstFilter(tradingData, (int)(ecti.Curtailment * 2.0));
			DataTable mcf = Filter(tradingData, ecti.Period, hmcf);

			DataTable rawLoad = loadData.Clone();
			foreach (DataRow row in loadData.Rows)
			{
				DataRow cRow = mcf.Rows.Find(row[0]);
				if (cRow != null)
				{
					rawLoad.ImportRow(row);
					// ImportRow appends at the end, so the last row is the one just copied and is
					// halved in place.
					DataRow r = rawLoad.Rows[rawLoad.Rows.Count - 1];
					r[1] = Convert.ToDouble(r[1]) * 0.5;
				}
				else
					rawLoad.Rows.Add(new object[] { row[0], 0.0 });
			}
			DataTable aggregatedLoad = AggregateDateTime(rawLoad, ecti.Period, new SumCalculator());

			return new AnalysisSeries(ecti, aggregatedLoad, sp, true);
		}

		/// <summary>
		/// Mirrors MWhCurtailed but keeps the rows that survive RemoveWorstFilter, so it counts the
		/// energy that is not curtailed.
		/// </summary>
		private AnalysisSeries MWhUncurtailed(DataTable tradingData, DataTable loadData, ECTInput ecti, SeriesParameters sp)
		{
			// do the calculations
			AnalysisFilter hmcf = new Filters.RemoveWorstFilter(tradingData, (int)(ecti.Curtailment * 2.0));
			DataTable mcf = Filter(tradingData, ecti.Period, hmcf);

			DataTable rawLoad = loadData.Clone();
			foreach (DataRow row in loadData.Rows)
			{
				DataRow cRow = mcf.Rows.Find(row[0]);
				if (cRow != null)
				{
					rawLoad.ImportRow(row);
					DataRow r = rawLoad.Rows[rawLoad.Rows.Count - 1];
					r[1] = Convert.ToDouble(r[1]) * 0.5;
				}
				else
					rawLoad.Rows.Add(new object[] { row[0], 0.0 });
			}
			DataTable aggregatedLoad = AggregateDateTime(rawLoad, ecti.Period, new SumCalculator());

			return new AnalysisSeries(ecti, aggregatedLoad, sp, true);
		}

		/// <summary>
		/// Averages the remaining prices in each period after the highest Curtailment*2 rows are
		/// dropped.
		/// </summary>
		private AnalysisSeries PriceAverage(DataTable rawTrade, ECTInput ecti, SeriesParameters sp)
		{
			// do the calculations
			AnalysisFilter filter = new Filters.RemoveWorstFilter(rawTrade, (int)(ecti.Curtailment * 2.0));
			DataTable mcf = Filter(rawTrade, ecti.Period, filter);

			DataTable pa = AggregateDateTime(mcf, ecti.Period, new AverageCalculator());

			return new AnalysisSeries(ecti, pa, sp, true);
		}

		/// <summary>
		/// Running mean taken from the last row backward. Example: prices 10, 20, 30 give 30, then
		/// (30+20)/2 = 25, then 60/3 = 20. The output rows are in reverse order of the input.
		/// </summary>
		private AnalysisSeries RollingPriceAverage(DataTable prices, ECTInput ecti, SeriesParameters sp)
		{
			// do the calculations
			DataTable prs = prices.Clone();
			double vtotal = 0.0;
			// cnt counts the rows included so far, including the current one.
			double cnt = 1.0;
			for (int i = prices.Rows.Count - 1; i >= 0; i--)
			{
				DataRow row = prices.Rows[i];

				vtotal += Convert.ToDouble(row[1]);
				prs.Rows.Add(new object[] { row[0], vtotal / cnt });
				++cnt;
			}
			return new AnalysisSeries(ecti, prs, sp, true);
		}

		public override string Name
		{
			get { return NAME; }
		}

		public override string SortKey
		{
			get { return SORT_KEY; }
		}

		/// <summary>
		/// Matches the six groups Calculate adds: cost, cumulative cost, variability, MWh,
		/// cumulative MWh and average price.
		/// </summary>
		public override int NumCharts
		{
			get { return 6; }
		}

		public override AnalysisSettingsControl SettingsControl
		{
			// A new settings control is created on every read.
			get { return new ECTSettingsControl(); }
		}

	}
}
