using System;
using lornelix.Plugins.Analysis;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// AnalysisInput is the base class for any specific analyser input.
	/// </summary>
	[Serializable] public class AnalysisInput
	{  
		// Mono's SoapFormatter cannot read back a DateTime field, so the two dates are written to
		// .dsd files as DateTime.ToBinary values (set before writing, read back after reading).
		[NonSerialized] protected DateTime startDate;
		[NonSerialized] protected DateTime endDate;
		protected string query;
		private long _lStartDate;
		private long _lEndDate;

		[System.Runtime.Serialization.OnSerializing]
		private void OnSerializing(System.Runtime.Serialization.StreamingContext context)
		{
			_lStartDate = startDate.ToBinary();
			_lEndDate = endDate.ToBinary();
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			startDate = DateTime.FromBinary(_lStartDate);
			endDate = DateTime.FromBinary(_lEndDate);
		}

		/// <summary>
		/// The validInput flag is ignored; the query is set to an empty string.
		/// </summary>
		public AnalysisInput(DateTime startDate, DateTime endDate, bool validInput) : this(startDate, endDate, string.Empty)
		{
			
		}

		public AnalysisInput(DateTime startDate, DateTime endDate) : this(startDate, endDate, string.Empty)
		{
			
		}

        /// <summary>
        /// Display name used by ToString, empty until set.
        /// </summary>
        protected string _sName = string.Empty;

		/// <summary>
		/// Stores the values as given; no check that startDate precedes endDate or that query is
		/// non-null.
		/// </summary>
		public AnalysisInput(DateTime startDate, DateTime endDate, string query)
		{
			this.startDate = startDate;
			this.endDate = endDate;
			this.query = query;

		}

		public DateTime StartDate
		{
			set{startDate  = value;}
			get{return startDate;}
		}

		public DateTime EndDate
		{
			set{endDate  = value;}
			get{return endDate;}
		}

		public string Query
		{
			set{query  = value;}
			get{return query;}
		}

        public string sName
        {
            get { return _sName; }
            set { _sName = value; }
        }

        /// <summary>
        /// Lists and combo boxes that call ToString show this name, so an unnamed input shows
        /// blank.
        /// </summary>
        public override string ToString()
        {
            return sName;
        }
	}
}
