/*
 * Holds one user-entered load profile: a LoadDetailsInput naming the load, region and connection
 * point, plus the inputs for each way of supplying data (simple base and peak values, a CSV file
 * name, a connection string with a table name, and a LoadData object). Every member is plain
 * storage with no validation or cross-checks.
 */
using System;
namespace lornelix.Plugins.LoadProfiles
{
	/*===============================================================*
	 *  LoadProfileInput : Class in which the user enters all the 
	 *   necessary data to be loaded into the system.
	===============================================================*/
	[Serializable()]
	public class LoadProfileInput
	{
		/// <summary>
		/// Starts as a new LoadDetailsInput, so LoadDetails and ToString have an object to read
		/// before any setter runs.
		/// </summary>
		LoadDetailsInput ldi = new LoadDetailsInput();

		public LoadDetailsInput LoadDetails
		{
			get { return ldi; }
			set { ldi = value; }
		}
		public double SimpleBaseComponent { get { return _SimpleBaseComponent; } set { _SimpleBaseComponent = value; } }
		private double _SimpleBaseComponent = -1;
		public double SimplePeakComponent { get { return _SimplePeakComponent; } set { _SimplePeakComponent = value; } }
		public double _SimplePeakComponent = -1;
		public string _CSVFilename;
		private string _ConnectionString;
		private string _tableName;
		private LoadData _LData;

		#region public Properties
		public string CSVFilename
		{
			set
			{
				_CSVFilename = value;
			}
			get
			{
				return _CSVFilename;
			}
		}
		public string ConnectionString
		{
			set
			{
				_ConnectionString = value;
			}
			get
			{
				return _ConnectionString;
			}
		}
		public string tableName
		{
			set
			{
				_tableName = value;
			}
			get
			{
				return _tableName;
			}
		}
		public LoadData LData
		{
			get
			{
				return _LData;
			}
			set
			{
				_LData = value;
			}
		}
		#endregion

		#region Default Constructor
		public LoadProfileInput()
		{
		}
		#endregion
		#region Overridden methods
		public override string ToString()
		{
			// For a new instance this is null, because LoadDetailsInput starts its load name as
			// null; if LoadDetails is set to null, this line throws NullReferenceException.
			return LoadDetails.LoadId;
		}
		#endregion
	}
}
