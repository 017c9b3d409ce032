/*
 * Holds the display settings for one analysis series: its name and series type, which axis
 * position it plots against on each axis, and the number format and title for each axis. Every
 * shorter constructor forwards to the eight-argument one. Omitted axes become BOTTOM for
 * horizontal and LEFT for vertical, and omitted formats and titles become empty strings. The
 * properties read and write the fields directly, and Clone copies all eight values into a new
 * instance.
 */
using System;

namespace lornelix.Plugins.Analysis
{
	[Serializable]
	public class SeriesParameters : ICloneable
	{
		protected string            name;     
		protected AnalysisSeriesType      seriesType;
		protected string            hAxisFormat;
		protected string            vAxisFormat;
		protected string            hAxisTitle;
		protected string            vAxisTitle;

		protected AnalysisAxisType  vAxis;
		protected AnalysisAxisType  hAxis;
	
		/// <summary>
		/// Example: new SeriesParameters("x", t) yields HAxis BOTTOM, VAxis LEFT and four empty
		/// format and title strings.
		/// </summary>
		public SeriesParameters( string name, AnalysisSeriesType seriesType ) : this( name, seriesType, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, string.Empty, string.Empty, string.Empty, string.Empty )
		{
		}
		public SeriesParameters( string name, AnalysisSeriesType seriesType, string hAxisFormat, string vAxisFormat ) : this( name, seriesType, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, hAxisFormat, vAxisFormat, string.Empty, string.Empty )
		{
		}	
		/// <summary>
		/// Formats and titles are passed horizontal first, then vertical; swapping the arguments
		/// quietly puts each label on the other axis.
		/// </summary>
		public SeriesParameters( string name, AnalysisSeriesType seriesType, string hAxisFormat, string vAxisFormat, string hAxisTitle, string vAxisTitle ) : this( name, seriesType, AnalysisAxisType.BOTTOM, AnalysisAxisType.LEFT, hAxisFormat, vAxisFormat, hAxisTitle, vAxisTitle )
		{
		}
		public SeriesParameters( string name, AnalysisSeriesType seriesType, AnalysisAxisType hAxis, AnalysisAxisType vAxis ) : this( name, seriesType, hAxis, vAxis, string.Empty, string.Empty, string.Empty, string.Empty )
		{			
		}
		/// <summary>
		/// Takes every value explicitly. The other constructors and Clone all route through here,
		/// so a new field must be set here to be initialised and copied.
		/// </summary>
		public SeriesParameters( string name, AnalysisSeriesType seriesType, AnalysisAxisType hAxis, AnalysisAxisType vAxis, string hAxisFormat, string vAxisFormat, string hAxisTitle, string vAxisTitle )
		{
			this.name = name;
			this.seriesType = seriesType;
			
            this.hAxis = hAxis;
            this.vAxis = vAxis;

			this.hAxisFormat = hAxisFormat;
			this.vAxisFormat = vAxisFormat;
			this.hAxisTitle = hAxisTitle;
			this.vAxisTitle = vAxisTitle;
		}

        #region properties

        /// <summary>
        /// None of the setters check their input, so a null name, format or title is stored exactly
        /// as given.
        /// </summary>
        public string Name
        {
            get 
            { 
                return this.name; 
            }
            set 
            { 
                this.name = value; 
            }
        }
        public AnalysisSeriesType SeriesType
        {
            get 
            { 
                return this.seriesType; 
            }
            set 
            { 
                this.seriesType = value;
            }

        }
        public AnalysisAxisType HAxis
        {
            get 
            { 
                return this.hAxis;  
            }
            set 
            { 
                this.hAxis = value; 
            }
        }
        public AnalysisAxisType VAxis
        {
            get 
            { 
                return this.vAxis; 
            }
            set 
            { 
                this.vAxis = value; 
            }
        }
        public string HAxisFormat
        {
            get 
            { 
                return this.hAxisFormat; 
            }
            set 
            { 
                this.hAxisFormat = value; 
            }
        }
        public string VAxisFormat
        {
            get 
            { 
                return this.vAxisFormat; 
            }
            set 
            { 
                this.vAxisFormat = value; 
            }
        }
        public string HAxisTitle
        {
            get 
            { 
                return this.hAxisTitle; 
            }
            set 
            { 
                this.hAxisTitle = value; 
            }
        }
        public string VAxisTitle
        {
            get 
            { 
                return this.vAxisTitle; 
            }
            set 
            { 
                this.vAxisTitle = value; 
            }
        }
        #endregion properties

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers must cast the result. Strings are
        /// immutable, so the copy can change without affecting the source. A derived instance
        /// clones into a plain SeriesParameters.
        /// </summary>
        public object Clone()
		{            
			return new SeriesParameters( this.Name, this.SeriesType, this.HAxis, this.VAxis, this.HAxisFormat, this.VAxisFormat, this.HAxisTitle, this.VAxisTitle );
		}
	}
}
