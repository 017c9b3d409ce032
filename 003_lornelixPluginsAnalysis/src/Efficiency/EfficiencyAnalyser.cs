using System;
using System.Data;
using System.Data.OleDb;
using lornelix.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using lornelix.Plugins.Analysis.Calculators;
using Steema.TeeChart.Styles;

namespace lornelix.Plugins.Analysis.Efficiency
{
	/// <summary>
	/// This analyser calculates Economic Efficiency, which is the number of hours 
	/// spent in each price band, grouped by load band, over a period.
	/// </summary>
	public class EfficiencyAnalyser : Analyser
	{
		public const string NAME = "Duration (My Consumption)";
		public const string SORT_KEY = "D";

		public EfficiencyAnalyser()
		{
			_acInputForm = new EfficiencyControl();
		}

		public override ArrayList Calculate(AnalysisInput input)
		{
			if (input==null)
			{
				return null;
			}

			EfficiencyInput ei = (EfficiencyInput)input;

			// first go get all the MLF data for the time period
			DataTable mlfData = GetMLFData(ei.Load.ConnectionPointId, ei.StartDate, ei.EndDate);
			// Without price data no chart is made and the caller gets null rather than an empty
			// list.
			if (mlfData.Rows.Count==0)
			{
				return null;
			}

			// now work out how much price bands we need to make the graph - calculate the lowest price and highest price for the period
			DataView dv = new DataView(mlfData);
			// Sorting one DataView ascending then descending reads the min and max prices without
			// a second view; column 1 holds the value.
			dv.Sort = "YValue ASC";
			double lowestprice = Convert.ToDouble(dv[0][1]);
			double lowestBand = GetBand(lowestprice, ei.DollarBandSize);
			dv.Sort = "YValue DESC";
			double highestprice = Convert.ToDouble(dv[0][1]);
			double highestBand = GetBand(highestprice, ei.DollarBandSize);

			//now calc the type of data we need - is it just data for one load (ie csv intervals)
			//or do we need to aggregate for the dummy load
			DataTable rawData=null;
			// Feed loads have interval data; other loads are synthesized from capacity, peak-price
			// capacity and region.
			if (ei.Load.IsFeed)
			{
				rawData = GetData(ei.Load.LoadId, ei.StartDate, ei.EndDate);
			}
			else
			{
				rawData = MakeDummyLoad(ei.Load.Capacity, ei.Load.PeakPriceCapacity, ei.Load.RegionId, ei.StartDate, ei.EndDate);
			}

			// aggregate the data, using the average mw, into RAW and sort it into a dataview.
			DataTable aggLoad = AggregateDateTime(rawData, AnalysisPeriodType.RAW, new AverageCalculator());
			// Without load data there are no MW bands, so, as with no price data, the caller gets
			// null.
			if (aggLoad.Rows.Count==0)
			{
				return null;
			}
			DataView mwChecker = new DataView(aggLoad);

			// now work out how much mw bands we need to make the graph - calculate the lowest mw and highest mw for the period
			mwChecker.Sort = "YValue ASC";
			double lowestMW = Convert.ToDouble(mwChecker[0][1]);
			double lowestMWBand = GetBand(lowestMW, ei.MWBandSize);
			mwChecker.Sort = "YValue DESC";
			double highestMW = Convert.ToDouble(mwChecker[0][1]);
			double highestMWBand = GetBand(highestMW, ei.MWBandSize);

			// make a hashtable to keep track of which analyser series is which. we need this later
			// to add values to the correct series
			Hashtable hashtable = new Hashtable();

			// work out how many mw bands there are, and then make that many colours in the Red-Blue gradient
			int numMWBands = NumBands(lowestMWBand, highestMWBand, ei.MWBandSize);
			int numDollarBands = NumBands(lowestBand, highestBand, ei.DollarBandSize);
			Color[] colours = ColourGenerator.GenerateColourGradient(Color.Blue, Color.Red, numMWBands);

			// go thru the list of MW bands, making a series for each one labelled after that band (i.e. 9 to 10 MW)
			int counter=0;
			// One series per MW band, from the lowest band in steps of MWBandSize; counting to
			// numMWBands keeps colours[counter] in range.
			for (double mw=lowestMWBand;counter<numMWBands;mw+=ei.MWBandSize)
			{
				// make a data table with an object for each possible combination of finance bands
				DataTable btTable = new DataTable();
				DataColumn col1 = new DataColumn("XValue", typeof(double));
				DataColumn col2 = new DataColumn("YValue", typeof(double));
				btTable.Columns.AddRange(new DataColumn[]{col1,col2});
				btTable.PrimaryKey = new DataColumn[] { col1 };
				// Every price band gets a zero row up front, in band order, so every band has a row
				// and bars line up across series.
				for(double d=lowestBand;btTable.Rows.Count<numDollarBands;d+=ei.DollarBandSize)
				{
					btTable.Rows.Add(new object[] {d, 0.0});
				}

				// make a analyser series from the data table, give it an appropriate name, and add it to the hashtable for reference later
				AnalysisSeries ss = new AnalysisSeries(ei, btTable, MakeParameters(ei, mw, ei.MWBandSize), false, colours[counter]);
				// Bands are keyed by their number from the lowest band: GetBand and repeated
				// addition can differ in the last bits of a double, so the lookup below rounds.
				hashtable.Add(counter, ss);
				counter++;
			}

			// go through the data adding the values into the correct place (i.e. cross-reference the dollar and mw data)
			foreach(DataRow row in mlfData.Rows)
			{
				DateTime dt = Convert.ToDateTime(row[0]);
				double price = Convert.ToDouble(row[1]);
				double dollarBand = GetBand(price, ei.DollarBandSize);

				// Price intervals with no matching load timestamp are skipped and add no hours.
				DataRow powerRow = aggLoad.Rows.Find(dt);
				if (powerRow!=null)
				{
					double mw = Convert.ToDouble(powerRow[1]);
					double mwBand = GetBand(mw, ei.MWBandSize);
					AnalysisSeries ss = (AnalysisSeries)hashtable[(int)Math.Round((mwBand - lowestMWBand) / ei.MWBandSize)];
					DataRow finRow = ss.Data.Rows[(int)Math.Round((dollarBand - lowestBand) / ei.DollarBandSize)];
					// Each matching interval adds 0.5 hours, e.g. 48 intervals in one band give 24
					// hours.
					finRow[1] = Convert.ToDouble(finRow[1])+0.5; // each interval counts as half an hour
				}
			}

			// dump the load of analyser series into one group, so it all appears in one graph.
			ArrayList al = new ArrayList(1);
			AnalysisSeriesGroup asg = new AnalysisSeriesGroup("Economic Efficiency");
			asg.AddRange(hashtable.Values);
			al.Add(asg);

			return al;
		}

		public override ArrayList Calculate(AnalysisInput input, ArrayList graphs)
		{
			ArrayList al = new ArrayList();
			foreach(usrc_AnalyserChart actrl in graphs)
			{
				// This overload ignores the input and just wraps the series already on each chart.
				al.Add(new SeriesCollection(actrl.chtChart.Chart));
			}
			return al;
		}

		#region Helper Methods
		/// <summary>
		/// Makes a SeriesParameters reference
		/// </summary>
		private SeriesParameters MakeParameters(EfficiencyInput ei, double band, double bandSize)
		{
			// The name joins band range, load id and dates, e.g. band 9 with size 1 gives
			// "9MW-10MW-..." so series from different runs stay distinct.
			string name = (band).ToString()+"MW-"+(band+bandSize).ToString()+"MW-"+ei.Load.LoadId+"-"+ei.StartDate.ToString()+"-"+ei.EndDate.ToString();
			return new SeriesParameters(name, AnalysisSeriesType.BAR, AnalysisAxisType.BOTTOM, AnalysisAxisType.RIGHT, "$0.00/MWh", "0.0 Hours", "Price band", "Number of hours");
		}
		#endregion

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
	}		
	
}
