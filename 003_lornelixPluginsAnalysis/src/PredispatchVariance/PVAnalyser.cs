/*
 * Plots, from StartDate to EndDate, the predispatch price series for one region next to the spot
 * price at EndDate. Both Calculate overloads fetch the same data in the same order: the spot price
 * at EndDate, each selected sensitivity case from the region's mapping table, a trending estimate,
 * the base forecast, and last a hidden point at EndDate. The first overload returns AnalysisSeries
 * in a single AnalysisSeriesGroup. The second draws TeeChart series straight into the chart held
 * by graphs[0] and returns their SeriesCollection. Data names come from rm.Mapping by region and
 * data-type key, except the trending name, which is built from the region.
 */
using Serilog;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace lornelix.Plugins.Analysis.PredispatchVariance
{
	public class PVAnalyser : Analyser
	{
		 /// <summary>
		 /// Used only to log a failing sensitivity case, so that one bad case is skipped and the
		 /// rest of the chart is still built.
		 /// </summary>
		 readonly ILogger _logger = Log.ForContext<PVAnalyser>();

		public const string NAME = "Predispatch Convergence";
		public const string SORT_KEY = "I";

		/// <summary>
		/// Pairs the analyser with PVControl, whose GetInput builds the PVInput that both Calculate
		/// overloads cast their input to.
		/// </summary>
		public PVAnalyser()
		{
			_acInputForm = new PVControl();
		}

		/// <summary>
		/// Series are added in a fixed order: the spot point if present, the cases with data, the
		/// trending line if present, and the base line, which is always added. The hidden pivot is
		/// added only when there was no spot price. Any input other than PVInput throws
		/// InvalidCastException at the cast below.
		/// </summary>
		public override ArrayList Calculate(AnalysisInput input)
		{
			Color stColour = Color.FromArgb(255, 32, 32);
			Color bgColour = Color.FromArgb(230, 230, 230);

			ArrayList arrGraphs = new ArrayList(1);
			AnalysisSeriesGroup asg = new AnalysisSeriesGroup("Predispatch Variance");

			PVInput piPVInput = (PVInput)input;

			// The display name is used only in series titles. Every mapping lookup uses
			// piPVInput.Region, the internal name.
			string region = rm.Region.FindByName(piPVInput.Region).DisplayName;

			RegionMapping.MappingRow rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MIN_PRICE");
			// Start and end are both EndDate, so only the chosen trading period's price is asked
			// for.
			DataTable spotData = GetData(rmMappingRow.DataName, piPVInput.EndDate, piPVInput.EndDate);
			if (spotData.Rows.Count > 0)
			{
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters spPivotParameters = new SeriesParameters(strSeriesName, AnalysisSeriesType.POINTS, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Trading Period Price", "Price");
				AnalysisSeries asPivotData = new AnalysisSeries(piPVInput, spotData, spPivotParameters, true);
				asPivotData.Colour = Color.Blue;
				asPivotData.Size = 6;
				asg.Add(asPivotData);
			}

			// Sorting by CaseNumber fixes the order in which cases take their shades.
			DataRow[] mappingRows = RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.
						Select(string.Format("RegionName = '{0}'", piPVInput.Region), "CaseNumber ASC");
			int shade = 0;
			int casesInShade = 0;
			foreach (RegionPredispatchPriceSensitivitiesMapping.MappingsRow row in mappingRows)
			{
				// Cases not marked Default are kept only when the user chose to include high
				// sensitivities.
				if (piPVInput.IncludeHighSensitivities || row.Default)
				{
					// The data-type key carries the case number, for example case 3 gives
					// "30MINPDS3_PRICE". This lookup runs outside the try block below.
					rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, string.Format("30MINPDS{0}_PRICE", row.CaseNumber));
					try
					{
						DataTable caseData = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
						if (caseData.Rows.Count > 0)
						{
							string strSeriesName = row.CaseDetails + " for " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
							SeriesParameters caseParameters = new SeriesParameters(strSeriesName, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
							AnalysisSeries asPredispatchData = new AnalysisSeries(piPVInput, caseData, caseParameters, true);
							// Each pair of cases shares a shade and every pair is 30 lighter:
							// cases 1-2 get (255,140,140), cases 3-4 (255,170,170). After the
							// fourth pair (255,230,230) the shades start again from the first.
							asPredispatchData.Colour = Color.FromArgb(255, 140 + (shade % 4) * 30, 140 + (shade % 4) * 30);
							asg.Add(asPredispatchData);
							// Only cases that returned rows advance the counter, so a case with no
							// data takes no slot in the shading.
							if (++casesInShade == 2)
							{
								shade++;
								casesInShade = 0;
							}
						}
					}
					catch (Exception e)
					{
						_logger.Error(e, "Error");
					}
				}
			}

			// The data name is formed from the region name directly rather than looked up in
			// rm.Mapping.
			DataTable trendingData = GetData(string.Format("TrendingEstimatedTradingPriceRRP{0}", piPVInput.Region), piPVInput.StartDate, piPVInput.EndDate);
			if (trendingData.Rows.Count > 0)
			{
				string trendingSeriesName = region + " Trending Estimate Trading Price For " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters trendingParameters = new SeriesParameters(trendingSeriesName, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
				AnalysisSeries trendingSeries = new AnalysisSeries(piPVInput, trendingData, trendingParameters, true);
				trendingSeries.Colour = Color.Green;
				trendingSeries.Size = 3;
				asg.Add(trendingSeries);
			}

			// Unlike the other series, the base forecast is added even when it has no rows, and
			// its title uses the internal region name and EndDate's default format.
			rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MINPDV_PRICE");
			DataTable baseData = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
			string baseSeriesName = piPVInput.Region + "Base-" + piPVInput.EndDate.ToString();
			SeriesParameters baseParameters = new SeriesParameters(baseSeriesName, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
			AnalysisSeries baseSeries = new AnalysisSeries(piPVInput, baseData, baseParameters, true);
			baseSeries.Colour = stColour;
			baseSeries.Size = 3;
			asg.Add(baseSeries);

			// When no spot price exists yet, a hidden point at EndDate is added using the first
			// base-forecast price (0 when there is no forecast either), so the pivot time stays
			// on the axis.
			if (spotData.Rows.Count <= 0)
			{
				// Values are added by position, so the spot table's first column takes the time
				// and its second takes the price, read from column 1 of the first base row.
				spotData.Rows.Add(piPVInput.EndDate, baseData.Rows.Count > 0 ? baseData.Rows[0].ItemArray.GetValue(1) : 0);
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters spPivotParameters = new SeriesParameters(strSeriesName, AnalysisSeriesType.POINTS, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Trading Period Price", "Price");
				AnalysisSeries asPivotData = new AnalysisSeries(piPVInput, spotData, spPivotParameters, true);
				asPivotData.Colour = Color.Blue;
				// Size 0 and no legend entry leave the point out of view while it still sits in
				// the group.
				asPivotData.Size = 0;
				asPivotData.ShowInLegend = false;
				asg.Add(asPivotData);
			}

			arrGraphs.Add(asg);

			return arrGraphs;
		}

		/// <summary>
		/// Needs graphs[0] to be a usrc_AnalyserChart, and draws into its chart. The return value
		/// holds one SeriesCollection of every series created here.
		/// </summary>
		public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
		{
			Color stColour = Color.FromArgb(255, 32, 32);
			Color bgColour = Color.FromArgb(230, 230, 230);

			ArrayList arrGraphs = new ArrayList();
			Steema.TeeChart.Chart tcChart = ((usrc_AnalyserChart)graphs[0]).chtChart.Chart;

			SeriesCollection scSeries = new SeriesCollection(tcChart);
			arrGraphs.Add(scSeries);

			tcChart.Axes.Bottom.Title.Text = @"Predispatch Run Period (NEM time)";
			tcChart.Axes.Bottom.Labels.ValueFormat = @"dd-MMM HH:mm";
			tcChart.Axes.Bottom.Labels.DateTimeFormat = @"dd-MMM HH:mm";
			tcChart.Axes.Bottom.Labels.Angle = 90;
			// X values are DateTime, which TeeChart counts in days, so an increment of about 1/12
			// day places labels roughly two hours apart.
			tcChart.Axes.Bottom.Increment = 0.0833333333;

			tcChart.Axes.Left.Title.Text = @"Price";
			tcChart.Axes.Left.Labels.ValueFormat = @"$#,##0.##/MWh";

			PVInput piPVInput = (PVInput)input;

			string region = rm.Region.FindByName(piPVInput.Region).DisplayName;

			RegionMapping.MappingRow rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MIN_PRICE");
			DataTable spotData = GetData(rmMappingRow.DataName, piPVInput.EndDate, piPVInput.EndDate);
			if (spotData.Rows.Count > 0)
			{
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				Points pntsPivot = new Points(tcChart);
				pntsPivot.Title = strSeriesName;
				pntsPivot.HorizAxis = HorizontalAxis.Bottom;
				pntsPivot.VertAxis = VerticalAxis.Left;
				pntsPivot.LinePen.Width = 6;
				pntsPivot.Color = Color.Blue;
				// Every data table bound here must have columns named XValue and YValue. Each
				// table is renamed "DateTime" before it is bound.
				pntsPivot.XValues.DataMember = "XValue";
				pntsPivot.XValues.DateTime = true;
				pntsPivot.YValues.DataMember = "YValue";
				spotData.TableName = "DateTime";
				pntsPivot.DataSource = spotData;
				// A hover tip showing X and Y with no delay is attached to the spot, trending and
				// base series, but not to the case lines.
				MarksTip tip = new MarksTip();
				tip.Series = pntsPivot;
				tip.Style = MarksStyles.XY;
				pntsPivot.Chart.Tools.Add(tip);
				tip.MouseDelay = 0;
				scSeries.Add(pntsPivot);

			}

			DataRow[] mappingRows = RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.
						Select(string.Format("RegionName = '{0}'", piPVInput.Region), "CaseNumber ASC");
			int shade = 0;
			int casesInShade = 0;
			foreach (RegionPredispatchPriceSensitivitiesMapping.MappingsRow row in mappingRows)
			{
				if (piPVInput.IncludeHighSensitivities || row.Default)
				{
					rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, string.Format("30MINPDS{0}_PRICE", row.CaseNumber));
					try
					{
						DataTable caseData = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
						if (caseData.Rows.Count > 0)
						{
							string strSeriesName = row.CaseDetails + " for " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
							Line lnePriceSeries = new Line(tcChart);
							lnePriceSeries.Title = strSeriesName;
							lnePriceSeries.HorizAxis = HorizontalAxis.Bottom;
							lnePriceSeries.VertAxis = VerticalAxis.Left;
							lnePriceSeries.XValues.DataMember = "XValue";
							lnePriceSeries.XValues.DateTime = true;
							lnePriceSeries.YValues.DataMember = "YValue";
							// Uses the same pairwise shading as the first overload.
							lnePriceSeries.Color = Color.FromArgb(255, 140 + (shade % 4) * 30, 140 + (shade % 4) * 30);
							caseData.TableName = "DateTime";
							lnePriceSeries.DataSource = caseData;
							scSeries.Add(lnePriceSeries);
							if (++casesInShade == 2)
							{
								shade++;
								casesInShade = 0;
							}
						}
					}
					catch (Exception e)
					{
						_logger.Error(e, "Error");
					}
				}
			}

			DataTable trendingData = GetData(string.Format("TrendingEstimatedTradingPriceRRP{0}", piPVInput.Region), piPVInput.StartDate, piPVInput.EndDate);
			if (trendingData.Rows.Count > 0)
			{
				string strSeriesName = region + " Trending Estimate Trading Price For " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				Line lnePriceSeries = new Line(tcChart);
				lnePriceSeries.Title = strSeriesName;
				lnePriceSeries.HorizAxis = HorizontalAxis.Bottom;
				lnePriceSeries.VertAxis = VerticalAxis.Left;
				lnePriceSeries.XValues.DataMember = "XValue";
				lnePriceSeries.XValues.DateTime = true;
				lnePriceSeries.YValues.DataMember = "YValue";
				lnePriceSeries.Color = Color.Green;
				lnePriceSeries.LinePen.Width = 3;
				trendingData.TableName = "DateTime";
				lnePriceSeries.DataSource = trendingData;
				MarksTip tip = new MarksTip();
				tip.Series = lnePriceSeries;
				tip.Style = MarksStyles.XY;
				lnePriceSeries.Chart.Tools.Add(tip);
				tip.MouseDelay = 0;
				scSeries.Add(lnePriceSeries);

			}

			rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MINPDV_PRICE");
			DataTable baseData = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
			string baseSeriesName = piPVInput.Region + "Base-" + piPVInput.EndDate.ToString();
			Line baseLine = new Line(tcChart);
			baseLine.Title = baseSeriesName;
			baseLine.HorizAxis = HorizontalAxis.Bottom;
			baseLine.VertAxis = VerticalAxis.Left;
			baseLine.XValues.DataMember = "XValue";
			baseLine.XValues.DateTime = true;
			baseLine.YValues.DataMember = "YValue";
			baseLine.Color = stColour;
			baseLine.LinePen.Width = 3;
			baseData.TableName = "DateTime";
			baseLine.DataSource = baseData;
			MarksTip baseTip = new MarksTip();
			baseTip.Series = baseLine;
			baseTip.Style = MarksStyles.XY;
			baseLine.Chart.Tools.Add(baseTip);
			baseTip.MouseDelay = 0;
			scSeries.Add(baseLine);

			// Copy keeps the spot table's columns, so the single row matches its layout. Unlike
			// the first overload, this transparent point is added every time, always at price 0,
			// and is not shown in the legend.
			DataTable dummyData = spotData.Copy();
			dummyData.Rows.Clear();
			dummyData.Rows.Add(piPVInput.EndDate, 0);
			Points pntsDummy = new Points(tcChart);
			pntsDummy.HorizAxis = HorizontalAxis.Bottom;
			pntsDummy.VertAxis = VerticalAxis.Left;
			pntsDummy.LinePen.Width = 0;
			pntsDummy.Pointer.Pen.Width = 0;
			pntsDummy.ShowInLegend = false;
			pntsDummy.Color = Color.Transparent;
			pntsDummy.XValues.DataMember = "XValue";
			pntsDummy.XValues.DateTime = true;
			pntsDummy.YValues.DataMember = "YValue";
			dummyData.TableName = "DateTime";
			pntsDummy.DataSource = dummyData;
			scSeries.Add(pntsDummy);

			return arrGraphs;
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
		/// Created on first access and then reused for later calls.
		/// </summary>
		public override UserControl usrcWelcome
		{
			get
			{
				if (_usrcWelcome == null)
				{
					_usrcWelcome = new PV_Welcome();
				}
				return _usrcWelcome;
			}

		}
	}
}
