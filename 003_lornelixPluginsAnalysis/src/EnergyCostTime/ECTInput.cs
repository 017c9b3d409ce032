using System;
using System.Xml.Serialization;
using lornelix.Plugins.LoadProfiles;

namespace lornelix.Plugins.Analysis.EnergyCostTime
{
	/// <summary>
	/// This holds a container for all the data used to 
	/// define the input to ECT
	/// </summary>
	[Serializable]
	public class ECTInput : AnalysisInput
	{
		// the following are inputted from user in the control
		protected LoadProfileInput load;
		/// <summary>
		/// Hours of curtailment per period, in steps of 0.5.
		/// </summary>
		protected double curtail;
		protected AnalysisPeriodType ptype;

		/// <summary>
		/// Flat load level in MW against which the actual profile is compared.
		/// </summary>
		protected double flat;


		/// <summary>
		/// validInput false means the analysis should not run; load may then be null.
		/// </summary>
		public ECTInput(DateTime startDate, DateTime endDate, LoadProfileInput load, double curtail, double flat, AnalysisPeriodType ptype, bool validInput) : base(startDate, endDate, validInput)
		{
			this.load = load;
			this.curtail = curtail;
			this.flat = flat;
			this.ptype = ptype;
		}//ECTInput

		public LoadProfileInput Load
		{
			get {return load;}
		}

		public double Curtailment
		{
			get {return curtail;}
		}

		public double FlatLoad
		{
			get {return flat;}
		}

		public AnalysisPeriodType Period
		{
			get { return ptype;}
		}

	}//ECTInput
}//lornelix.Plugins.Analysis.EnergyCostTime
