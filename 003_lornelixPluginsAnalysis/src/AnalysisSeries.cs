/*
 * Holds one chart series: its DataTable, the AnalysisInput and SeriesParameters it came from, and
 * display options for colour, size and legend visibility. Name and SeriesType are taken from the
 * SeriesParameters whenever those are given.
 */
using System;
using System.Data;
using System.Drawing;

namespace lornelix.Plugins.Analysis
{
	/// <summary>
	/// Series of data in analyser
	/// </summary>
	[Serializable]
	public class AnalysisSeries
	{
		private string		name;
		private DataTable	dt;
		private AnalysisSeriesType type;
		private AnalysisInput ai;
		private SeriesParameters param;
		private bool dateTime = true;
		private Color colour;
		/// <summary>
		/// No constructor sets size, so it stays 0 until assigned.
		/// </summary>
		private int size;
		private bool showInLegend = true;

		/// <summary>
		/// Colour starts as Color.Empty.
		/// </summary>
		public AnalysisSeries(AnalysisInput ai, DataTable dt,SeriesParameters param, bool dateTime) : this(ai, dt, param, dateTime, Color.Empty)
		{

		}

		/// <summary>
		/// param must not be null, because Name and SeriesType are read from it here.
		/// </summary>
		public AnalysisSeries(AnalysisInput ai, DataTable dt, SeriesParameters param, bool dateTime, Color c)
		{
			name = param.Name;
			this.dt = dt;
			this.type = param.SeriesType;
			this.ai = ai;
			this.param = param;
			this.dateTime = dateTime;
			colour = c;
		}

		#region Accessors
		public string Name
		{
			get{return name;} 
			set{name = value; }
		}
		public DataTable Data
		{
			get{ return dt; }
			set{ dt = value; }
		}
		public AnalysisSeriesType SeriesType
		{
			get{return type;}
		}
		public AnalysisInput Input
		{
			get{return ai;}
			set{ai = value;}
		}
		public SeriesParameters Parameters
		{
			get{return param;}
			// Re-derives Name and SeriesType from the new parameters. Setting Name alone
			// afterwards lets it differ from Parameters.Name.
			set
			{
				param = value;
				name = param.Name;
				type = param.SeriesType;
			}
		}
		public bool DateTime
		{
			get{return dateTime;}
		}

		public Color Colour
		{
			get{return colour; }
			set{colour = value;}
		}
		
		public int Size
		{
			get{ return size; }
			set{ size = value; }
		}

		public bool ShowInLegend
		{
			get
			{
				return showInLegend;
			}
			set
			{
				showInLegend = value;
			}
		}

		#endregion

		/// <summary>
		/// A series prints as its Name, which may be null.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
