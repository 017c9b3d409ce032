/*
 * Serializable input that adds the internal region name and the choice to include non-default
 * sensitivity cases to the start and end dates held by its base class.
 */
using System;

namespace lornelix.Plugins.Analysis.PredispatchVariance
{
	[Serializable]
	public class PVInput : AnalysisInput
	{
		string region;
		bool includeHighSensitivities;

		public PVInput(DateTime startDate, DateTime endDate, string region, bool includeHighSensitivities)
			: base(startDate, endDate)
		{
			this.region = region;
			this.includeHighSensitivities = includeHighSensitivities;
		}

		public string Region
		{
			get
			{
				return region;
			}
			set
			{
				region = value;
			}
		}

		public bool IncludeHighSensitivities
		{
			get
			{
				return includeHighSensitivities;
			}
			set
			{
				includeHighSensitivities = value;
			}
		}
	}
}
