/*
 * Carries the settings for one duration-curve run. Region and data type choose the data series,
 * and the bounds, band size and band count shape the bands that PDAnalyser.Calculate builds from
 * that series.
 */
using System;
using System.Data.SqlClient;

namespace lornelix.Plugins.Analysis.PriceDuration
{
	[Serializable()]
	public class PDInput : AnalysisInput
	{
		private string region;
		private AnalysisDataType dataType;
		/// <summary>
		/// When this is NaN, the analyser uses (upper - lower) / numBands instead. For example, 0
		/// to 300 over 10 bands gives 30.
		/// </summary>
		private double bandSize;
		/// <summary>
		/// When this is NaN, the analyser takes the lowest data value; upperBound likewise falls
		/// back to the highest.
		/// </summary>
		private double lowerBound;
		private double upperBound;
		private int numBands;

		public PDInput(DateTime startDate, DateTime endDate, string region, AnalysisDataType dataType, double lowerBound, double upperBound, double bandSize, int numBands) : base(startDate, endDate)
		{
			this.bandSize = bandSize;
			this.dataType = dataType;
			this.region = region;
			this.lowerBound = lowerBound;
			this.upperBound = upperBound;
			this.numBands = numBands;
		}
		public string Region
		{
			get
			{
				return region ;
			}
			set
			{
				region = value ;
			}
		}
		public AnalysisDataType DataType
		{
			get
			{
				return dataType ;
			}
			set
			{
				dataType = value ;
			}
		}
		public double BandSize
		{
			get
			{
				return bandSize ;
			}
			set
			{
				bandSize = value ;
			}
		}
		public double LowerBound
		{
			get
			{
				return  lowerBound ;
			}
			set
			{
				lowerBound = value ;
			}
		}
		public double UpperBound
		{
			get
			{
				return  upperBound ;
			}
			set
			{
				upperBound = value ;
			}
		}
		public int NumBands
		{
			get
			{
				return numBands;
			}
			set
			{
				numBands = value ;
			}
		}
	}
}
