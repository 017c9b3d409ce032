/*
 * Turns a DTInput (region, data type, period, statistic and date range) into trend data in two
 * ways: the one-argument Calculate returns an AnalysisSeriesGroup with one series and its display
 * parameters, and the two-argument Calculate builds a TeeChart line on the first chart passed in
 * and binds it to a table. Both follow the same path. GetDataType turns the data type into a key,
 * the region mapping turns region and key into a data name, and GetData fetches that data for the
 * date range. The rows are then used as they are for RAW, or aggregated per period with the
 * calculator GetCalculator picks. The two switches on data type and GetDataType list the same
 * twelve members and must be kept in step.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

using lornelix.Plugins.Analysis.Calculators;


namespace lornelix.Plugins.Analysis.DataTrends {

    public class DataTrendsAnalyser : Analyser {
	public const string NAME = "Trends (Market)";
	public const string SORT_KEY = "A";

	public DataTrendsAnalyser() 
	{
                // The input form is a DataTrendsControl, whose GetInput produces the DTInput that
                // both Calculate overloads cast their input to.
                _acInputForm = new DataTrendsControl();
	}

	public override ArrayList Calculate(AnalysisInput input) 
	{
	    AnalysisSeriesGroup series = new AnalysisSeriesGroup("Data Trend");
	    ArrayList returnSeriesGroups = new ArrayList(1);
	    // A plain cast, so any AnalysisInput other than a DTInput throws InvalidCastException
	    // here.
	    DTInput dti = (DTInput)input;
	    
	    string dataType = GetDataType(dti); 
	    
	    AnalysisAxisType axisSeriesBottom = AnalysisAxisType.BOTTOM;
	    AnalysisAxisType axisSeriesValue;
	    String formatDateTime = "dd/MM/yy";
			String formatValue;
			String xTitle = "Date";
			String yTitle;
	    
	    string identifier;
	    SeriesParameters sp;
	    RegionMapping.MappingRow row;
	    DataTable dtInput;
	    AnalysisCalculator calc;
	    DataTable dtOut;

	    DataTrendsType drt = dti.DataType;
	    // Price types go on the left axis in dollars per MWh, and demand and supply types go on
	    // the right axis in MW. Any other member falls to a left axis with a plain two-decimal
	    // format and no title.
	    switch(drt)
	    {
		case DataTrendsType.PRICE:
		case DataTrendsType.PD_PRICE:
		case DataTrendsType.PRICE_5MIN:
		case DataTrendsType.PD_PRICE_5MIN:
		    axisSeriesValue = AnalysisAxisType.LEFT;
		    formatValue = "$0.00/MWh";
		    yTitle = "Price";
		    break;
		case DataTrendsType.DEMAND:
		case DataTrendsType.SUPPLY:
		case DataTrendsType.PD_DEMAND:
		case DataTrendsType.PD_SUPPLY:
		case DataTrendsType.DEMAND_5MIN:
		case DataTrendsType.SUPPLY_5MIN:
		case DataTrendsType.PD_DEMAND_5MIN:
		case DataTrendsType.PD_SUPPLY_5MIN:
		    axisSeriesValue = AnalysisAxisType.RIGHT;
		    formatValue = "0 MW";
		    yTitle = "Power";
		    break;
		default:
		    axisSeriesValue = AnalysisAxisType.LEFT;
		    formatValue = "0.00";
		    yTitle = "";
		    break;
	    }

	    // Every field of the input goes into the identifier, so two requests that differ only in,
	    // say, the statistic get different identifiers.
	    identifier = dti.Region + "-" + dti.Period.ToString() + "-"
		+ dti.DataType.ToString() + "-" + dti.Statistic.ToString() + "-"
		+ dti.StartDate.ToString() + "-" + dti.EndDate.ToString();

	    sp = new SeriesParameters(identifier, AnalysisSeriesType.LINE, axisSeriesBottom, axisSeriesValue, formatDateTime, formatValue, xTitle, yTitle);

	    // The key from GetDataType must match the data-type value stored for this region in the
	    // mapping; row.DataName then names the data GetData reads between the start and end dates.
	    row = rm.Mapping.FindByRegionDataType(dti.Region, dataType);
	    dtInput = GetData(row.DataName, dti.StartDate, dti.EndDate);

	    // RAW returns the fetched rows unaggregated, and no calculator is made, so the statistic
	    // in the input has no effect.
	    if(dti.Period == AnalysisPeriodType.RAW)
	    {
		series.Add(new AnalysisSeries(dti, dtInput, sp, true));
		returnSeriesGroups.Add(series);
		return returnSeriesGroups;
	    }

	    calc = GetCalculator(dti);
	    
	    // Aggregation runs only when rows exist; an empty table is passed on unchanged and yields
	    // an empty series.
	    if(dtInput.Rows.Count > 0)
	    {
		dtOut = AggregateDateTime(dtInput, dti.Period, calc);
	    }
	    else
	    {
		dtOut = dtInput;
	    }
	    
	    series.Add(new AnalysisSeries(dti, dtOut, sp, true));
	    returnSeriesGroups.Add(series);
	    return returnSeriesGroups;
	}

	public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
	{
	    //do graphing stuff
	    ArrayList returnObjects = new ArrayList();

	    // Only the first entry of graphs is used, and it must be a usrc_AnalyserChart or the cast
	    // throws.
	    Steema.TeeChart.Chart theChart = ((usrc_AnalyserChart) graphs[0]).chtChart.Chart;
	    SeriesCollection sc = new SeriesCollection(theChart);
	    returnObjects.Add(sc);

	    //General stuff
	    string formatBottomAxis = string.Empty;

	    theChart.Axes.Bottom.Title.Text = "Date";

	    // The span decides the label detail: a 24-hour range is not over 72 hours and shows date
	    // and time, while a 96-hour range shows the date alone.
	    TimeSpan ts = input.EndDate.Subtract(input.StartDate);
	    if(ts.TotalHours > 72)
	    {
		formatBottomAxis = "dd/MM/yyyy";
	    }
	    else
	    {
		formatBottomAxis = "dd/MM/yyyy HH:mm";
	    }

	    theChart.Axes.Bottom.Labels.ValueFormat = formatBottomAxis;
	    theChart.Axes.Bottom.Labels.DateTimeFormat = formatBottomAxis;

	    Line trendLine = new Line(theChart);
	    trendLine.HorizAxis = HorizontalAxis.Bottom;
	    trendLine.Title = input.sName;
	    // The line reads its points from columns named XValue and YValue, so the tables from
	    // GetData and AggregateDateTime are expected to carry those names.
	    trendLine.XValues.DataMember = "XValue";
	    trendLine.XValues.DateTime = true;
	    trendLine.YValues.DataMember = "YValue";

	    // The tip shows the X and Y of the point under the mouse, and with MouseDelay at zero it
	    // shows without waiting.
	    MarksTip mTip = new MarksTip();
	    mTip.Series = trendLine;
	    mTip.Style = MarksStyles.XY;
	    trendLine.Chart.Tools.Add(mTip);
	    mTip.MouseDelay = 0;

	    sc.Add(trendLine);    

	    DTInput dti = (DTInput)input;
       
	    string dataType = GetDataType(dti); 
	    DataTrendsType drt = dti.DataType;
	    switch(drt)
	    {
		case DataTrendsType.PRICE:
		case DataTrendsType.PD_PRICE:
		case DataTrendsType.PRICE_5MIN:
		case DataTrendsType.PD_PRICE_5MIN:
		    trendLine.VertAxis = VerticalAxis.Left;
		    theChart.Axes.Left.Title.Text = "Price";
		    // This uses thousands separators and up to two decimals, unlike the fixed two-decimal
		    // format the other overload hands to SeriesParameters.
		    theChart.Axes.Left.Labels.ValueFormat = "$#,##0.##/MWh";
		    break;
		case DataTrendsType.DEMAND:
		case DataTrendsType.SUPPLY:
		case DataTrendsType.PD_DEMAND:
		case DataTrendsType.PD_SUPPLY:
		case DataTrendsType.DEMAND_5MIN:
		case DataTrendsType.SUPPLY_5MIN:
		case DataTrendsType.PD_DEMAND_5MIN:
		case DataTrendsType.PD_SUPPLY_5MIN:
		    trendLine.VertAxis = VerticalAxis.Right;
		    theChart.Axes.Right.Title.Text = "Power";
		    theChart.Axes.Right.Labels.ValueFormat = "0 MW";
		    break;
		default:
		    trendLine.VertAxis = VerticalAxis.Left;
		    theChart.Axes.Left.Title.Text = string.Empty;
		    theChart.Axes.Left.Labels.ValueFormat = "0.00";
		    break;
	    }

	    RegionMapping.MappingRow row = rm.Mapping.FindByRegionDataType(dti.Region, dataType);
	    DataTable dtInput = GetData(row.DataName, dti.StartDate, dti.EndDate);

	    if(dti.Period == AnalysisPeriodType.RAW)
	    {
		// The raw table is renamed the same way as the aggregated one below before it is bound to
		// the line.
		dtInput.TableName = "DateTime";
		trendLine.DataSource = dtInput;
		return returnObjects;
	    }

	    AnalysisCalculator calc = GetCalculator(dti);
	    
	    DataTable dtOut;
	    if(dtInput.Rows.Count > 0)
	    {
		//data aggregation based on calc
		dtOut = AggregateDateTime(dtInput, dti.Period, calc);
	    }
	    else
	    {
		dtOut = dtInput;
	    }

            //give the name for the correct columns
	    dtOut.TableName = "DateTime";
	    trendLine.DataSource = dtOut;
	    return returnObjects;
	}

	public override string Name {
	    get{return NAME;}
	}

	public override string SortKey {
	    get{return SORT_KEY;}
	}


	/// <summary>
	/// The key is built from resolution (30MIN or 5MIN), an optional PD marker and the measure; for
	/// example PD_DEMAND_5MIN gives 5MINPD_DEMAND. Any unlisted type falls back to the half-hour
	/// price key.
	/// </summary>
	private string GetDataType(DTInput dti)
	{
	    switch(dti.DataType)
	    {
		case DataTrendsType.PRICE:
		    return "30MIN_PRICE";
		case DataTrendsType.DEMAND:
		    return "30MIN_DEMAND";
		case DataTrendsType.SUPPLY:
		    return "30MIN_SUPPLY";
		case DataTrendsType.PD_PRICE:
		    return "30MINPD_PRICE";
		case DataTrendsType.PD_DEMAND:
		    return "30MINPD_DEMAND";
		case DataTrendsType.PD_SUPPLY:
		    return "30MINPD_SUPPLY";
		case DataTrendsType.PRICE_5MIN:
		    return "5MIN_PRICE";
		case DataTrendsType.DEMAND_5MIN:
		    return "5MIN_DEMAND";
		case DataTrendsType.SUPPLY_5MIN:
		    return "5MIN_SUPPLY";
		case DataTrendsType.PD_PRICE_5MIN:
		    return "5MINPD_PRICE";
		case DataTrendsType.PD_DEMAND_5MIN:
		    return "5MINPD_DEMAND";
		case DataTrendsType.PD_SUPPLY_5MIN:
		    return "5MINPD_SUPPLY";
		default:
		    return "30MIN_PRICE";
	    }
	}


	/// <summary>
	/// Only TOTAL depends on the data type: half-hour types get HalfHourDataSumCalculator,
	/// five-minute types get FiveMinuteDataSumCalculator, and others get SumCalculator. The other
	/// statistics ignore resolution, and an unlisted statistic also gets SumCalculator.
	/// </summary>
	private AnalysisCalculator GetCalculator(DTInput dti)
	{
	    StatisticType st = dti.Statistic;

	    switch(st)
	    {
		case StatisticType.TOTAL:
		    DataTrendsType drt = dti.DataType;
		    switch(drt)
		    {
			case DataTrendsType.PRICE:
			case DataTrendsType.DEMAND:
			case DataTrendsType.SUPPLY:
			case DataTrendsType.PD_PRICE:
			case DataTrendsType.PD_DEMAND:
			case DataTrendsType.PD_SUPPLY:
			    return new HalfHourDataSumCalculator();
			case DataTrendsType.PRICE_5MIN:
			case DataTrendsType.DEMAND_5MIN:
			case DataTrendsType.SUPPLY_5MIN:
			case DataTrendsType.PD_PRICE_5MIN:
			case DataTrendsType.PD_DEMAND_5MIN:
			case DataTrendsType.PD_SUPPLY_5MIN:
			    return new FiveMinuteDataSumCalculator();
			default:
			    return new SumCalculator();
		    }
		case StatisticType.AVERAGE:
		    return new AverageCalculator();
		case StatisticType.MIN:
		    return new MinimumCalculator();
		case StatisticType.MAX:
		    return new MaximumCalculator();
		case StatisticType.STD_DEV:
		    return new StdDevCalculator();
		default:
		    return new SumCalculator();
	    }
	}

	public override UserControl usrcWelcome {
	    get {
		// The welcome control is built on the first read and the same instance is returned after
		// that.
		if(_usrcWelcome == null) {
		    _usrcWelcome = new DataTrends_Welcome();
		}
		return _usrcWelcome;
	    }
	}
    }
}
