using System;

namespace lornelix.Plugins.LoadProfiles
{
	/// <summary>
	/// A load as the Analysis inputs use it, built by LoadProfilesData.buildLoad.
	/// Serializable because the inputs holding it are saved to query files.
	/// </summary>
	[Serializable()]
	public class Load
	{
		private string _LoadId;
		private string _RegionId;
		private string _ConnectionPointId;
		private double _OffPeakPrice;
		private double _PeakPrice;
		private double _PeakPriceCapacity;
		private double _Capacity;
		private bool _IsFeed;

		public Load()
		{
		}

		public string LoadId { get { return _LoadId; } set { _LoadId = value; } }
		public string RegionId { get { return _RegionId; } set { _RegionId = value; } }
		public string ConnectionPointId { get { return _ConnectionPointId; } set { _ConnectionPointId = value; } }
		public double OffPeakPrice { get { return _OffPeakPrice; } set { _OffPeakPrice = value; } }
		public double PeakPrice { get { return _PeakPrice; } set { _PeakPrice = value; } }
		/// <summary>Load_Peak of the load's user-defined row (MW).</summary>
		public double PeakPriceCapacity { get { return _PeakPriceCapacity; } set { _PeakPriceCapacity = value; } }
		/// <summary>Load_Base of the load's user-defined row (MW).</summary>
		public double Capacity { get { return _Capacity; } set { _Capacity = value; } }
		/// <summary>True when the load's readings come from a data feed.</summary>
		public bool IsFeed { get { return _IsFeed; } set { _IsFeed = value; } }
	}
}
