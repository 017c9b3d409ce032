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
	/// <summary>
	/// Analyser for one half-hour trading period: charts the spot price, each predispatch
	/// sensitivity case, the trending estimate and the base predispatch forecast across the two
	/// days of forecast runs leading up to it.
	/// </summary>
	public class PVAnalyser : Analyser
	{
		 readonly ILogger _logger = Log.ForContext<PVAnalyser>();

		public const string NAME = "Predispatch Convergence";
		public const string SORT_KEY = "I";

		public PVAnalyser()
		{
			_acInputForm = new PVControl();
		}

		public override ArrayList Calculate(AnalysisInput input)
		{
			Color stColour = Color.FromArgb(255, 32, 32);
			Color bgColour = Color.FromArgb(230, 230, 230);

			ArrayList arrGraphs = new ArrayList(1);
			AnalysisSeriesGroup asg = new AnalysisSeriesGroup("Predispatch Variance");

			PVInput piPVInput = (PVInput)input;

			// FindByName returns null for a region not in the mapping table, so the DisplayName
			// lookup throws for an unknown region.
			string region = rm.Region.FindByName(piPVInput.Region).DisplayName;

			RegionMapping.MappingRow rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MIN_PRICE");
			// Start and end are both EndDate, so this fetches only the actual price for the
			// trading period itself, not the two-day run window.
			DataTable dtData = GetData(rmMappingRow.DataName, piPVInput.EndDate, piPVInput.EndDate);
			if (dtData.Rows.Count > 0)
			{
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters spPivotParameters = new SeriesParameters(strSeriesName, AnalysisSeriesType.POINTS, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Trading Period Price", "Price");
				AnalysisSeries asPivotData = new AnalysisSeries(piPVInput, dtData, spPivotParameters, true);
				asPivotData.Colour = Color.Blue;
				asPivotData.Size = 6;
				asg.Add(asPivotData);
			}

			// Cases are ordered by CaseNumber so the colour shading below is assigned in a stable
			// order between runs.
			DataRow[] mappingRows = RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.
						Select(string.Format("RegionName = '{0}'", piPVInput.Region), "CaseNumber ASC");
			int series = 0;
			int seriesColour = 0;
			foreach (RegionPredispatchPriceSensitivitiesMapping.MappingsRow row in mappingRows)
			{
				// Default cases are always shown; the rest appear only when the user chose
				// "Include" for high sensitivities.
				if (piPVInput.IncludeHighSensitivities || row.Default)
				{
					rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, string.Format("30MINPDS{0}_PRICE", row.CaseNumber));
					// A failed case is logged and skipped so one missing sensitivity does not stop
					// the rest of the chart.
					try
					{
						DataTable dtData3 = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
						if (dtData3.Rows.Count > 0)
						{
							string strSeriesName = row.CaseDetails + " for " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
							SeriesParameters spPriceParameters3 = new SeriesParameters(strSeriesName, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
							AnalysisSeries asPredispatchData = new AnalysisSeries(piPVInput, dtData3, spPriceParameters3, true);
							// Each pair of cases shares a shade and every pair is 30 lighter:
							// cases 1-2 get (255,140,140), cases 3-4 (255,170,170). After the
							// fourth pair (255,230,230) the shades start again from the first.
							asPredispatchData.Colour = Color.FromArgb(255, 140 + (series % 4) * 30, 140 + (series % 4) * 30);
							asg.Add(asPredispatchData);
							// Counts only cases that produced a series, so skipped or empty cases
							// do not use up a shade.
							if (++seriesColour == 2)
							{
								series++;
								seriesColour = 0;
							}
						}
					}
					catch (Exception e)
					{
						_logger.Error(e, "Error");
					}
				}
			}

			DataTable dtData2 = GetData(string.Format("TrendingEstimatedTradingPriceRRP{0}", piPVInput.Region), piPVInput.StartDate, piPVInput.EndDate);
			if (dtData2.Rows.Count > 0)
			{
				string strSeriesName2 = region + " Trending Estimate Trading Price For " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters spPriceParameters2 = new SeriesParameters(strSeriesName2, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
				AnalysisSeries asPredispatchData2 = new AnalysisSeries(piPVInput, dtData2, spPriceParameters2, true);
				asPredispatchData2.Colour = Color.Green;
				asPredispatchData2.Size = 3;
				asg.Add(asPredispatchData2);
			}

			rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MINPDV_PRICE");
			// Unlike the other series, the base forecast is added even when it has no rows.
			DataTable dtData4 = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
			string strSeriesName4 = piPVInput.Region + "Base-" + piPVInput.EndDate.ToString();
			SeriesParameters spPriceParameters4 = new SeriesParameters(strSeriesName4, AnalysisSeriesType.LINE, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Predispatch Run Period", "Price");
			AnalysisSeries asPredispatchData4 = new AnalysisSeries(piPVInput, dtData4, spPriceParameters4, true);
			asPredispatchData4.Colour = stColour;
			asPredispatchData4.Size = 3;
			asg.Add(asPredispatchData4);

			// When no spot price exists yet, a hidden point at EndDate is added using the first
			// base-forecast price (0 when there is no forecast either), so the pivot time stays
			// on the axis.
			if (dtData.Rows.Count <= 0)
			{
				dtData.Rows.Add(piPVInput.EndDate, dtData4.Rows.Count > 0 ? dtData4.Rows[0].ItemArray.GetValue(1) : 0);
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				SeriesParameters spPivotParameters = new SeriesParameters(strSeriesName, AnalysisSeriesType.POINTS, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, "dd/MM/yy", "$0.00/MWh", "Trading Period Price", "Price");
				AnalysisSeries asPivotData = new AnalysisSeries(piPVInput, dtData, spPivotParameters, true);
				asPivotData.Colour = Color.Blue;
				// Size 0 and no legend entry keep the placeholder invisible.
				asPivotData.Size = 0;
				asPivotData.ShowInLegend = false;
				asg.Add(asPivotData);
			}

			arrGraphs.Add(asg);

			return arrGraphs;
		}

		/// <summary>
		/// Builds the same series as the other overload, but directly onto the TeeChart of the
		/// first chart control in graphs, including axis formats and hover tips.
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
			// The bottom axis increment is in days: 0.0833333333 days is two hours, giving a label
			// every two hours.
			tcChart.Axes.Bottom.Increment = 0.0833333333;

			tcChart.Axes.Left.Title.Text = @"Price";
			tcChart.Axes.Left.Labels.ValueFormat = @"$#,##0.##/MWh";

			PVInput piPVInput = (PVInput)input;

			string region = rm.Region.FindByName(piPVInput.Region).DisplayName;

			RegionMapping.MappingRow rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MIN_PRICE");
			DataTable dtData = GetData(rmMappingRow.DataName, piPVInput.EndDate, piPVInput.EndDate);
			if (dtData.Rows.Count > 0)
			{
				string strSeriesName = region + " Spot Price At " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
				Points pntsPivot = new Points(tcChart);
				pntsPivot.Title = strSeriesName;
				pntsPivot.HorizAxis = HorizontalAxis.Bottom;
				pntsPivot.VertAxis = VerticalAxis.Left;
				pntsPivot.LinePen.Width = 6;
				pntsPivot.Color = Color.Blue;
				pntsPivot.XValues.DataMember = "XValue";
				pntsPivot.XValues.DateTime = true;
				pntsPivot.YValues.DataMember = "YValue";
				// The table name and the XValue/YValue members must match how GetData shapes its
				// tables for TeeChart to bind the columns.
				dtData.TableName = "DateTime";
				pntsPivot.DataSource = dtData;
				MarksTip tip = new MarksTip();
				tip.Series = pntsPivot;
				tip.Style = MarksStyles.XY;
				pntsPivot.Chart.Tools.Add(tip);
				// MouseDelay 0 shows the tip as soon as the pointer is over a point.
				tip.MouseDelay = 0;
				scSeries.Add(pntsPivot);

			}

			DataRow[] mappingRows = RegionPredispatchPriceSensitivitiesMappingAccess.Data.Mappings.
						Select(string.Format("RegionName = '{0}'", piPVInput.Region), "CaseNumber ASC");
			int series = 0;
			int seriesColour = 0;
			foreach (RegionPredispatchPriceSensitivitiesMapping.MappingsRow row in mappingRows)
			{
				if (piPVInput.IncludeHighSensitivities || row.Default)
				{
					rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, string.Format("30MINPDS{0}_PRICE", row.CaseNumber));
					try
					{
						DataTable dtData3 = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
						if (dtData3.Rows.Count > 0)
						{
							string strSeriesName = row.CaseDetails + " for " + piPVInput.EndDate.ToString("HH:mm on dddd, dd/MM/yyyy");
							Line lnePriceSeries = new Line(tcChart);
							lnePriceSeries.Title = strSeriesName;
							lnePriceSeries.HorizAxis = HorizontalAxis.Bottom;
							lnePriceSeries.VertAxis = VerticalAxis.Left;
							lnePriceSeries.XValues.DataMember = "XValue";
							lnePriceSeries.XValues.DateTime = true;
							lnePriceSeries.YValues.DataMember = "YValue";
							lnePriceSeries.Color = Color.FromArgb(255, 140 + (series % 4) * 30, 140 + (series % 4) * 30);
							dtData3.TableName = "DateTime";
							lnePriceSeries.DataSource = dtData3;
							scSeries.Add(lnePriceSeries);
							if (++seriesColour == 2)
							{
								series++;
								seriesColour = 0;
							}
						}
					}
					catch (Exception e)
					{
						_logger.Error(e, "Error");
					}
				}
			}

			DataTable dtData2 = GetData(string.Format("TrendingEstimatedTradingPriceRRP{0}", piPVInput.Region), piPVInput.StartDate, piPVInput.EndDate);
			if (dtData2.Rows.Count > 0)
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
				dtData2.TableName = "DateTime";
				lnePriceSeries.DataSource = dtData2;
				MarksTip tip = new MarksTip();
				tip.Series = lnePriceSeries;
				tip.Style = MarksStyles.XY;
				lnePriceSeries.Chart.Tools.Add(tip);
				tip.MouseDelay = 0;
				scSeries.Add(lnePriceSeries);

			}

			rmMappingRow = rm.Mapping.FindByRegionDataType(piPVInput.Region, "30MINPDV_PRICE");
			DataTable dtData4 = GetData(rmMappingRow.DataName, piPVInput.StartDate, piPVInput.EndDate);
			string strSeriesName4 = piPVInput.Region + "Base-" + piPVInput.EndDate.ToString();
			Line lnePriceSeries4 = new Line(tcChart);
			lnePriceSeries4.Title = strSeriesName4;
			lnePriceSeries4.HorizAxis = HorizontalAxis.Bottom;
			lnePriceSeries4.VertAxis = VerticalAxis.Left;
			lnePriceSeries4.XValues.DataMember = "XValue";
			lnePriceSeries4.XValues.DateTime = true;
			lnePriceSeries4.YValues.DataMember = "YValue";
			lnePriceSeries4.Color = stColour;
			lnePriceSeries4.LinePen.Width = 3;
			dtData4.TableName = "DateTime";
			lnePriceSeries4.DataSource = dtData4;
			MarksTip tip2 = new MarksTip();
			tip2.Series = lnePriceSeries4;
			tip2.Style = MarksStyles.XY;
			lnePriceSeries4.Chart.Tools.Add(tip2);
			tip2.MouseDelay = 0;
			scSeries.Add(lnePriceSeries4);

			// A transparent point at (EndDate, 0) stretches the axes to include the trading period
			// and zero price even when no series reaches them. The copy keeps the spot table's
			// columns but drops its rows.
			DataTable dummyData = dtData.Copy();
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
