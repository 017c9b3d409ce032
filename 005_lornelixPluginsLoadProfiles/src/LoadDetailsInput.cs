using System;
namespace lornelix.Plugins.LoadProfiles
{
	/*===============================================================*
	 * loadDetailsInput: This stores the variables the users enters
	 * to specify the Load,the ConnectionPoints it is at, the Region
	 * and what Load Profile Input method is to be used. 
	 * 
	 * All variable declarations are preceded by an underscore.
	 ===============================================================*/
	[Serializable()]
	public class LoadDetailsInput
	{
		/// <summary>
		/// Members start at 1, so 0 (the value of a new, unset field) matches none of them.
		/// </summary>
		public enum TypeOfLoads
		{
			Simple = 1,
			CSVImport,
			ExternalDB
		}

		/// <summary>
		/// The class is Serializable, so these field names are part of the saved form. Renaming
		/// them stops older saved instances from reading back.
		/// </summary>
		private string _loadName = null;
		private string _RegionId = null;
		private string _ConPointId = null;
		/// <summary>
		/// Never set by the constructor, so a new instance reports loadType 0 until a caller
		/// assigns a member.
		/// </summary>
		private TypeOfLoads _LoadType;
		private int _unitsUsed;
		private int _timeStampValue;
		private string _LoadNMI;

		#region Public Properties

		/// <summary>
		/// LoadId reads and writes _loadName; the two names differ but hold one value.
		/// </summary>
		public string LoadId
		{
			set
			{
				_loadName = value;
			}
			get
			{
				return _loadName;
			}
		}
		public string RegionId
		{
			set
			{
				_RegionId = value;
			}
			get
			{
				return _RegionId;
			}
		}
		public string ConnectionPointId
		{
			set
			{
				_ConPointId = value;
			}
			get
			{
				return _ConPointId;
			}
		}
		public TypeOfLoads loadType
		{
			set
			{
				_LoadType = value;
			}
			get
			{
				return _LoadType;
			}
		}
		public int UnitsUsed
		{
			set
			{
				_unitsUsed = value;
			}
			get
			{
				return _unitsUsed;
			}
		}
		public int timestampValue
		{
			set
			{
				_timeStampValue = value;
			}
			get
			{
				return _timeStampValue;

			}
		}
		public string LoadNMI
		{
			set
			{
				_LoadNMI = value;
			}
			get
			{
				return _LoadNMI;
			}
		}
		#endregion

		#region Constructors
		public LoadDetailsInput()
		{
		}
		#endregion
	}


	public class LoadListEventArgs
	{
		public LoadListEventArgs()
		{
		}
		public dsLoadProfiles Load
		{
			get { return null; }
		}
	}
}
