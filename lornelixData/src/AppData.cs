using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LorneLix.Data.DatabaseAccess;
using LorneLix.Licence;

namespace lornelix.Data.DataAccess
{
	/// <summary>
	/// The program's reads of market data by data-type name, through DataAccessManager (procedures in
	/// sql/00_core.sql): the data-type catalogue, time series and single values.
	/// </summary>
	public static class AppData
	{
		/// <summary>Format of a single value whose data type is unknown or has no format.</summary>
		public const string DefaultSingleValueFormat = "dd/MM/yyyy HH:mm";

		/// <summary>Format of a time-span value whose data type is unknown or has no format.</summary>
		public const string DefaultTimeSpanValueFormat = "0.00";

		private static DataTable _DataTypes;

		/// <summary>Loads the data-type catalogue (DT_GetDataTypes), replacing any earlier one.</summary>
		public static void LoadSettings(string directory, IWin32Window splash, ILicence licence)
		{
			DataTable dataTypes = new DataTable("DataTypes");
			DataAccessManager.ReadData("DT_GetDataTypes", dataTypes);
			dataTypes.PrimaryKey = new[] { dataTypes.Columns["DataTypeId"] };
			_DataTypes = dataTypes;
		}

		/// <summary>
		/// Fills table with the values of dataType from start to end (both included): XValue (DateTime,
		/// interval end, NEM time) and YValue (double), newest first.
		/// </summary>
		public static void ReadTimeSpanValueData(string dataType, DataTable table, DateTime start, DateTime end)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("DataType", dataType);
			parameters.Add("StartDate", start);
			parameters.Add("EndDate", end);
			DataAccessManager.ReadData("TSV_ReadTimeSpanValueData", table, parameters);
		}

		/// <summary>Fills table with one row, column SingleValue (DateTime, null when dataType has no values): the latest XValue of dataType.</summary>
		public static void ReadSingleValueData(string dataTypeId, DataTable table)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("DataType", dataTypeId);
			DataAccessManager.ReadData("SV_ReadSingleValueData", table, parameters);
		}

		/// <summary>The catalogue's SingleValueFormat of the data type, else DefaultSingleValueFormat. Never throws.</summary>
		public static string GetSingleValueDataTypeFormat(string dataTypeId)
		{
			DataTable dataTypes = _DataTypes;
			DataRow row = dataTypes == null || string.IsNullOrEmpty(dataTypeId) ? null : dataTypes.Rows.Find(dataTypeId);
			if (row == null || row.IsNull("SingleValueFormat"))
				return DefaultSingleValueFormat;
			return (string)row["SingleValueFormat"];
		}

		/// <summary>The catalogue's (numeric) Format of the data type, else DefaultTimeSpanValueFormat. Never throws.</summary>
		public static string GetTimeSpanValueDataTypeFormat(string dataTypeId)
		{
			DataTable dataTypes = _DataTypes;
			DataRow row = dataTypes == null || string.IsNullOrEmpty(dataTypeId) ? null : dataTypes.Rows.Find(dataTypeId);
			if (row == null || row.IsNull("Format"))
				return DefaultTimeSpanValueFormat;
			return (string)row["Format"];
		}
	}
}
