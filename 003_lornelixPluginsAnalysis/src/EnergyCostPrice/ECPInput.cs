using System;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.EnergyCostPrice
{
	/// <summary>
	/// This creates the input parameters for the ECP analyser.
	/// </summary>
	[Serializable]
	public class ECPInput : AnalysisInput
	{
		protected LoadProfileInput load;
		protected double threshold;
		protected double flatLoad;
		protected AnalysisPeriodType ptype;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="startDate">Start of the analysis period</param>
		/// <param name="endDate">End of the analysis period</param>
		/// <param name="load">The load profile to use</param>
		/// <param name="threshold">The price threshold</param>
		/// <param name="flatLoad">The flat load</param>
		/// <param name="ptype">The type of period for the analysis</param>
		/// <param name="validInput">Whether the input is valid</param>
		public ECPInput(DateTime startDate, DateTime endDate, LoadProfileInput load, 
			double threshold, double flatLoad, AnalysisPeriodType ptype, bool validInput)
			: base(startDate, endDate, validInput)
		{
			// The load may be null when validInput is false.
			this.load = load;
			this.threshold = threshold;
			this.flatLoad = flatLoad;
			this.ptype = ptype;
		}

		/// <summary>
		/// The load profile
		/// </summary>
		public LoadProfileInput Load
		{
			get
			{
				return load;
			}
		}

		/// <summary>
		/// The price threshold
		/// </summary>
		public double Threshold
		{
			get
			{
				return threshold;
			}
		}

		/// <summary>
		/// The flat load
		/// </summary>
		public double FlatLoad
		{
			get
			{
				return flatLoad;
			}
		}

		/// <summary>
		/// The type of period for the base rollup grouping
		/// </summary>
		public AnalysisPeriodType Period
		{
			get
			{
				return ptype;
			}			
		}
	}
}
