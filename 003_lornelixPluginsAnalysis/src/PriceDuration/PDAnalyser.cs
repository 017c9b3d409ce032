using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

using lornelix.Plugins.Analysis.Calculators;

using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace lornelix.Plugins.Analysis.PriceDuration
{
	/// <summary>
	/// Analyser for Price/Demand Duration curves
	/// </summary>
	public class PDAnalyser : Analyser 
	{
		/// <summary>
		/// Shown as the analyser's name through the Name property.
		/// </summary>
		public const string NAME = "Duration (Market)";
		/// <summary>
		/// Returned by SortKey. It is presumably used to place this analyser among the others, so
		/// changing it may move the analyser's position.
		/// </summary>
		public const string SORT_KEY = "C";

		/// <summary>
		/// Constructor.
		/// </summary>
		public PDAnalyser()
		{
			_acInputForm = new PriceDurationControl();
		}

		#region Analyser Members

		/// <summary>
		/// Builds one series group holding the banded hour counts, with no underflow or overflow
		/// bars. The overload that takes graphs adds those bars and also sets up the chart.
		/// </summary>
		public override ArrayList Calculate(lornelix.Plugins.Analysis.AnalysisInput input)
		{
			ArrayList seriesCollection = new ArrayList(1);
			AnalysisSeriesGroup series = new AnalysisSeriesGroup("Price Duration");

			// The cast throws InvalidCastException if this analyser is handed any input that is
			// not a PDInput.
			PDInput pdInput = (PDInput) input;

			string dataName = null;

			// Set the DataType field (from the AnalysisManager datamapping)
			switch(pdInput.DataType)
			{
				case AnalysisDataType.PRICE:
					// These keys must match the DataName entries in the region mapping. A DataType
					// not listed here leaves dataName null, and the lookup below then gets a null
					// key.
					dataName = "30MIN_PRICE";
					break;
				case AnalysisDataType.PD_PRICE:
					dataName = "30MINPD_PRICE";
					break;
				case AnalysisDataType.DEMAND:
					dataName = "30MIN_DEMAND";
					break;
				case AnalysisDataType.PD_DEMAND:
					dataName = "30MINPD_DEMAND";
					break;
				case AnalysisDataType.SUPPLY:
					dataName = "30MIN_SUPPLY";
					break;
				case AnalysisDataType.PD_SUPPLY:
					dataName = "30MINPD_SUPPLY";
					break;
			}

			// mapRow is used without a null check, so a region or data type with no mapping row
			// throws at mapRow.DataName.
			RegionMapping.MappingRow mapRow = rm.Mapping.FindByRegionDataType(pdInput.Region, dataName);

			// Get point data
			DataTable originalTable = this.GetData(mapRow.DataName, pdInput.StartDate, pdInput.EndDate);

			// Format: region-datatype-start-end
			string newName = pdInput.Region + "-" + pdInput.DataType.ToString() + "-" + pdInput.StartDate.ToString() + "-" + pdInput.EndDate.ToString();

			SeriesParameters seriesParameters;
			string lblFormatString;
			string navLabel;

			// Label parameters - presentation are different between pointwise and hourly formats.
			// Similar differences with Panel's Time/Point Step and AnalysisWindow's superimposing 
			//   controls underneath the Bottom Tick Axis Labels
			switch (pdInput.DataType)
			{
				case AnalysisDataType.PRICE:
				case AnalysisDataType.PD_PRICE:
					// The price format is applied to each band's number. Its spacing is kept as it
					// stands so it matches the same string in the chart overload.
					lblFormatString = "$#, ##0/MWh";
					navLabel = "Price band (price above)";
					break;
					
				case AnalysisDataType.DEMAND:    
				case AnalysisDataType.SUPPLY:
				case AnalysisDataType.PD_DEMAND:
				case AnalysisDataType.PD_SUPPLY:
					lblFormatString = "0 MW";
					navLabel = "Power band";
					break;
					
				default:
					lblFormatString = "";
					navLabel = "";
					break;
			}

			seriesParameters = new SeriesParameters(newName, AnalysisSeriesType.BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, lblFormatString, "#,##0.0", navLabel, "Number of hours");

			// If no data, construct no other graphs
			if(originalTable.Rows.Count == 0)
			{
				series.Add(new AnalysisSeries(pdInput, originalTable, seriesParameters, false));
				seriesCollection.Add(series);
				return seriesCollection;
			}

			// Sorting by YValue ascending makes dv[0] the smallest value and dv[dv.Count - 1] the
			// largest, which is what the NaN defaults below depend on.
			DataView dv = new DataView(originalTable, "", "YValue ASC", DataViewRowState.CurrentRows);

			// Get the param values and report as is if outside bounds on actual
			// The same check is done in the chart making chunk
			double lowBound = pdInput.LowerBound;
			double upBound = pdInput.UpperBound;
			double bandSize = pdInput.BandSize;

			// NaN means the user gave no value. Here the bound falls back to the data's minimum;
			// the next check does the same for the maximum. Column index 1 is taken to be YValue.
			if (Double.IsNaN(lowBound))
			{
				lowBound = Convert.ToDouble(dv[0][1]);
			}

			if (Double.IsNaN(upBound))
			{
				upBound = Convert.ToDouble(dv[dv.Count - 1][1]);
			}

			if (Double.IsNaN(bandSize))
			{
				// When no band size is given, the range is split evenly. For example, min 20 and
				// max 320 with 10 bands gives bands of 30. If NumBands is 0 the result is infinity
				// or NaN.
				bandSize = (upBound - lowBound)/pdInput.NumBands;
			}

			// The bounds are written with the invariant culture, as the filter expression reads
			// a point as the decimal separator whatever the user's culture.
			DataTable inBoundsTable = Analyser.Filter(originalTable, "YValue >= " + lowBound.ToString(CultureInfo.InvariantCulture) + " AND YValue <= " + upBound.ToString(CultureInfo.InvariantCulture), "YValue ASC");

			// If no data, construct no other graphs
			if(inBoundsTable.Rows.Count == 0)
			{
				series.Add(new AnalysisSeries(pdInput, inBoundsTable, seriesParameters, false ));
				seriesCollection.Add(series);
				return seriesCollection;
			}

			// TradingPeriodsToHoursCalculator turns the count of half-hour periods in each band
			// into hours.
			DataTable aggregateTable = this.AggregateNumerical(inBoundsTable, lowBound, upBound, bandSize, new TradingPeriodsToHoursCalculator());

			series.Add(new AnalysisSeries(pdInput, aggregateTable, seriesParameters, false));
			seriesCollection.Add(series);

			return seriesCollection;

		}


		/// <summary>
		/// Same pipeline as the other overload, but it draws into the first chart in graphs and
		/// adds bars for values below and above the bounds.
		/// </summary>
		public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
		{
			ArrayList seriesCollection = new ArrayList();

			// Only graphs[0] is used, and it must be a usrc_AnalyserChart, or the cast throws.
			Steema.TeeChart.Chart chart = ((usrc_AnalyserChart)graphs[0]).chtChart.Chart;

			// Add an empty Series statement for the legend
			SeriesCollection col = new SeriesCollection(chart);
			seriesCollection.Add(col);

			// Axes:
			chart.Axes.Left.Title.Text = "Number of Hours";
			chart.Axes.Left.Labels.ValueFormat = "#,##0.0";
			// Text label style makes the axis show the Labels column instead of numbers spread
			// along the bottom axis.
			chart.Axes.Bottom.Labels.Style = AxisLabelStyle.Text;		// Need for correct behaviour with Datatable as DS

			// Series properties
			// Make a new chart wwith the now reported data
			Steema.TeeChart.Styles.Bar myBar = new Steema.TeeChart.Styles.Bar(chart);

			myBar.HorizAxis = HorizontalAxis.Bottom;
			myBar.Title = input.sName;
			myBar.XValues.DataMember = "XValue";
			myBar.YValues.DataMember = "YValue";

			myBar.Marks.Visible = false;

			// Turn on MarksTip
			MarksTip theTip = new MarksTip();
			theTip.Series = myBar;
			theTip.Style = MarksStyles.XY;
		
			// Prevent telltale from disappearing
			myBar.Chart.Tools.Add(theTip);
			// A delay of 0 shows the tooltip at once, so it does not flicker off while the mouse
			// moves.
			theTip.MouseDelay = 0;
			
			//
			// AnalysisSeries related chunk:
			// DataSource and SeriesParams
			PDInput pdInput = (PDInput)input;

			string dataName = null;
			
			// Set the DataType field (from the AnalysisManager datamapping)
			switch(pdInput.DataType)
			{
					case AnalysisDataType.PRICE:
					dataName = "30MIN_PRICE";
					break;
				case AnalysisDataType.PD_PRICE:
					dataName = "30MINPD_PRICE";
					break;
				case AnalysisDataType.DEMAND:
					dataName = "30MIN_DEMAND";
					break;
				case AnalysisDataType.PD_DEMAND:
					dataName = "30MINPD_DEMAND";
					break;
				case AnalysisDataType.SUPPLY:
					dataName = "30MIN_SUPPLY";
					break;
				case AnalysisDataType.PD_SUPPLY:
					dataName = "30MINPD_SUPPLY";
					break;
			}

			RegionMapping.MappingRow mapRow = rm.Mapping.FindByRegionDataType(pdInput.Region, dataName);

			// Get point data
			DataTable originalTable = this.GetData(mapRow.DataName, pdInput.StartDate, pdInput.EndDate);

			// Format: region-datatype-start-end
			string newName = pdInput.Region + "-" + pdInput.DataType.ToString() + "-" + pdInput.StartDate.ToString() + "-" + pdInput.EndDate.ToString();

			// Scale Axes labels depending on input type
			switch (pdInput.DataType)
			{
				case AnalysisDataType.PRICE:
				case AnalysisDataType.PD_PRICE:
					//
					// Axes Format Chunk:
					// Axes ValueFormats based on input data type...
					chart.Axes.Bottom.Labels.ValueFormat = "$#, ##0/MWh";
					chart.Axes.Bottom.Title.Text = "Price band";
					break;
					
				case AnalysisDataType.DEMAND:    
				case AnalysisDataType.SUPPLY:
				case AnalysisDataType.PD_DEMAND:
				case AnalysisDataType.PD_SUPPLY:
					chart.Axes.Bottom.Labels.ValueFormat = "0 MW";
					chart.Axes.Bottom.Title.Text = "Power band";
					break;
					
				default:
					chart.Axes.Bottom.Labels.ValueFormat = "";
					chart.Axes.Bottom.Title.Text = "";
					break;
			}
			// If no data, construct no other graphs
			if(originalTable.Rows.Count == 0)
			{
				myBar.DataSource = originalTable;
				col.Add(myBar);
				return seriesCollection;
			}

			DataView dv = new DataView(originalTable, "", "YValue ASC", DataViewRowState.CurrentRows);

			// Get the param values and report as is if outside bounds on actual
			// The same check is done in the chart making chunk
			double lowBound = pdInput.LowerBound;
			double upBound = pdInput.UpperBound;
			double bandSize = pdInput.BandSize;

			if (Double.IsNaN(lowBound))
			{
				lowBound = Convert.ToDouble(dv[0][1]);
			}

			if (Double.IsNaN(upBound))
			{
				upBound = Convert.ToDouble(dv[dv.Count - 1][1]);
			}

			if (Double.IsNaN(bandSize))
			{
				bandSize = (upBound - lowBound)/pdInput.NumBands;
			}

			DataTable inBoundsTable = Analyser.Filter(originalTable, "YValue >= " + lowBound.ToString(CultureInfo.InvariantCulture) + " AND YValue <= " + upBound.ToString(CultureInfo.InvariantCulture), "YValue ASC");

			// If no data, construct no other graphs
			if(inBoundsTable.Rows.Count == 0)
			{
				myBar.DataSource = inBoundsTable;
				col.Add(myBar);
				return seriesCollection;
			}

			DataTable aggregateTable = this.AggregateNumerical(inBoundsTable, lowBound, upBound, bandSize, new TradingPeriodsToHoursCalculator());
			
			//
			// Chart with Labels chunk
			//
			// Label navigation is based on ++-- of label to start with, according to the "overflow" bands
			// Also, need the count of points lower/higher than the bounds to explain.
			DataRow[] lowerDrows = originalTable.Select("YValue < "+lowBound.ToString(CultureInfo.InvariantCulture));
			DataRow[] upperDrows = originalTable.Select("YValue > "+upBound.ToString(CultureInfo.InvariantCulture));

			DataTable plottedTable = new DataTable();

			// Define the datatable cols
			DataColumn XDataColumn = new DataColumn("XValue", typeof(double));
			DataColumn YDataColumn = new DataColumn("YValue", typeof(double));
			DataColumn DataLabelsColumn = new DataColumn("Labels", typeof(string));

			plottedTable.Columns.Add(XDataColumn);
			plottedTable.Columns.Add(YDataColumn);
			plottedTable.Columns.Add(DataLabelsColumn);
		
			// Add the Underflow row
			int counter = 0;

			string format = chart.Axes.Bottom.Labels.ValueFormat;
			// Underflow bar: dividing by 2 turns half-hour periods into hours, so 7 periods show
			// as 3.5 hours. It is placed one band width below lowBound.
			plottedTable.Rows.Add(new object[] {lowBound - bandSize, lowerDrows.Length/2d, "< "+lowBound.ToString(format)});
			foreach(DataRow r in aggregateTable.Rows)
			{
				double value = 0;
				// Band n covers lowBound + n*bandSize up to the next step. For example, low 0 and
				// size 50 gives band 2 as 100-150. This works only if aggregateTable rows come in
				// ascending band order.
				double lowBand = lowBound + (counter * bandSize);
				double highBand = lowBound + ((counter + 1) * bandSize);
				counter++;
				// Formatting zero gives the template, such as "$0/MWh". Every "0" in it, the digit
				// placeholder included, is replaced with the range text, so any other zero in the
				// format would be replaced too.
				string baseLabel = value.ToString(format);
				baseLabel = baseLabel.Replace("0",lowBand.ToString() + "-" + highBand.ToString());

				plottedTable.Rows.Add(new object[] {r[0], r[1],baseLabel});
			}
					
			// Add the Overflow row
			plottedTable.Rows.Add(new object[] {upBound, upperDrows.Length/2d, "> "+upBound.ToString(format)});

			// The labels, not the Y-Value. Default is 'YValues' = ignore.
			myBar.LabelMember = "Labels";
			myBar.DataSource = plottedTable;

			col.Add(myBar);
			return seriesCollection;
		}
		

		public override string Name
		{
			get
			{
				return PDAnalyser.NAME;
			}

		}
		public override string SortKey
		{
			get
			{
				return PDAnalyser.SORT_KEY;
			}
		}

		public override System.Windows.Forms.UserControl usrcWelcome
		{
			get
			{
				if (this._usrcWelcome == null)
				{
					_usrcWelcome = new PD_Welcome();
				}
				return _usrcWelcome;
			}
		}

		#endregion
	}
}
