/*
 * Shows one map interconnector as a stretched picture chosen from the current flow and its import
 * and export limits. Three TimeSpanValueChecker events feed the Flow, ImportLimit and ExportLimit
 * setters. Each setter redraws only when its value really changes, and goes through
 * threadSafe_SetAnimationImage so the picture box is updated on the control's thread.
 * SetAnimationImage uses Direction, IsConstrained and IsHorizontal to pick one of twelve bitmaps.
 * Those bitmaps are loaded lazily from the Graphics folder under the configured or default file
 * names, and stay cached until Dispose.
 */
namespace lornelix.Plugins.Display
{
    using System;
    using System.Windows.Forms;
	using System.Drawing;
	using System.IO;

	/// <summary>
	/// Summary description for MapInterconnector.
	/// </summary>
	public class MapInterconnector : UserControl 
	{
		private PictureBox animation_PictureBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// None means zero flow; the four compass values serve both as the configured positive
        /// direction and as the resolved direction of the current flow.
        /// </summary>
        enum FlowDirection
        {
            None = 0,
            North,
            South,
            East,
            West
        }

		/// <summary>
		/// Worked out once, when the type is first used, from the executable's startup folder;
		/// every bitmap path below is combined with it.
		/// </summary>
		private static string GraphicsFolder = Path.Combine(System.Windows.Forms.Application.StartupPath, "Graphics");			

		/// <summary>
		/// Config row that supplies the positive flow direction and the optional image file names;
		/// it is read on every redraw and never written.
		/// </summary>
		private DisplayPluginConfig.MapInterconnectorsRow mapInterconnectorRow;

		/// <summary>
		/// Signed flow; its sign, taken against PositiveDirection, decides which way the arrow
		/// points.
		/// </summary>
		private double _Flow;
		/// <summary>
		/// A flow at or above this value counts as constrained.
		/// </summary>
		private double _ExportLimit;
		/// <summary>
		/// A flow at or below this value counts as constrained.
		/// </summary>
		private double _ImportLimit;

        /// <summary>
        /// Fallback file names, used when the matching column of the config row is null.
        /// </summary>
        private const string DefaultNoneHorizontalImage = "NoneHorizontal.gif";
        private const string DefaultConstrainedNoneHorizontalImage = "ConstrainedNoneHorizontal.gif";
        private const string DefaultNoneVerticalImage = "NoneVertical.gif";
        private const string DefaultConstrainedNoneVerticalImage = "ConstrainedNoneVertical.gif";
		private const string DefaultNorthImage = "North.gif";
		private const string DefaultConstrainedNorthImage = "ConstrainedNorth.gif";
		private const string DefaultSouthImage = "South.gif";
		private const string DefaultConstrainedSouthImage = "ConstrainedSouth.gif";
		private const string DefaultEastImage = "East.gif";
		private const string DefaultConstrainedEastImage = "ConstrainedEast.gif";
		private const string DefaultWestImage = "West.gif";
		private const string DefaultConstrainedWestImage = "ConstrainedWest.gif";

        /// <summary>
        /// Lazily loaded caches, one for each image property; each stays null until its image is
        /// first shown and is disposed in Dispose.
        /// </summary>
        Bitmap _NoneHorizontalBitmap;
        Bitmap _ConstrainedNoneHorizontalBitmap;
        Bitmap _NoneVerticalBitmap;
        Bitmap _ConstrainedNoneVerticalBitmap;
		Bitmap _NorthBitmap;
		Bitmap _ConstrainedNorthBitmap;
		Bitmap _SouthBitmap;
		Bitmap _ConstrainedSouthBitmap;
		Bitmap _EastBitmap;
		Bitmap _ConstrainedEastBitmap;
		Bitmap _WestBitmap;
		Bitmap _ConstrainedWestBitmap;

        /// <summary>
        /// Keeps the row before InitializeComponent, then subscribes to the three checkers; each
        /// checker is dereferenced here, so none of them may be null.
        /// </summary>
        public MapInterconnector( DisplayPluginConfig.MapInterconnectorsRow mapInterconnectorRow, TimeSpanValueChecker timeSpanValueCheckerFlow, TimeSpanValueChecker timeSpanValueCheckerImport, TimeSpanValueChecker timeSpanValueCheckerExport )
		{
			this.mapInterconnectorRow = mapInterconnectorRow;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The limits start at the widest double range, so nothing counts as constrained until
			// a limit arrives. No image is drawn here: the picture box stays empty until a setter
			// gets a value that differs from these starting values, so a first flow of exactly 0
			// with no limit change leaves it blank.
			_Flow = 0;
			_ExportLimit = Double.MaxValue;
			_ImportLimit = Double.MinValue;

			// Hook up handlers to the TimeSpanValueCheckers
			timeSpanValueCheckerFlow.CurrentDataChanged += new EventHandler(timeSpanValueCheckerFlow_CurrentDataChanged);
			timeSpanValueCheckerImport.CurrentDataChanged += new EventHandler(timeSpanValueCheckerImport_CurrentDataChanged);
			timeSpanValueCheckerExport.CurrentDataChanged += new EventHandler(timeSpanValueCheckerExport_CurrentDataChanged);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			    if( components != null )
				    components.Dispose();
			}
			base.Dispose( disposing );
			// the cached arrows, once the picture box showing one is gone
			if( disposing )
			{
				// Null entries are images that were never shown and so were never loaded.
				foreach( Bitmap bitmap in new Bitmap[] { _NoneHorizontalBitmap, _ConstrainedNoneHorizontalBitmap, _NoneVerticalBitmap, _ConstrainedNoneVerticalBitmap,
					_NorthBitmap, _ConstrainedNorthBitmap, _SouthBitmap, _ConstrainedSouthBitmap, _EastBitmap, _ConstrainedEastBitmap, _WestBitmap, _ConstrainedWestBitmap } )
					if( bitmap != null )
						bitmap.Dispose();
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.animation_PictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // animation_PictureBox
            // 
            this.animation_PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.animation_PictureBox.Location = new System.Drawing.Point(0, 0);
            this.animation_PictureBox.Name = "animation_PictureBox";
            this.animation_PictureBox.Size = new System.Drawing.Size(343, 292);
            this.animation_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.animation_PictureBox.TabIndex = 0;
            this.animation_PictureBox.TabStop = false;
            // 
            // MapInterconnector
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.animation_PictureBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "MapInterconnector";
            this.Size = new System.Drawing.Size(343, 292);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each handler casts sender, so sender must be a TimeSpanValueChecker. It routes the
		/// checker's current value through the matching setter, which decides whether to redraw.
		/// </summary>
		private void timeSpanValueCheckerFlow_CurrentDataChanged(object sender, EventArgs e)
		{
			TimeSpanValueChecker checker = (TimeSpanValueChecker) sender;
			Flow = checker.getCurrentValue();
		}

		private void timeSpanValueCheckerImport_CurrentDataChanged(object sender, EventArgs e)
		{
			TimeSpanValueChecker checker = (TimeSpanValueChecker) sender;
			ImportLimit = checker.getCurrentValue();
		}

		private void timeSpanValueCheckerExport_CurrentDataChanged(object sender, EventArgs e)
		{
			TimeSpanValueChecker checker = (TimeSpanValueChecker) sender;
			ExportLimit = checker.getCurrentValue();
		}

		#region Properties
		/// <summary>
		/// Setters redraw only on a real change; NaN never equals itself, so setting NaN triggers a
		/// redraw every time.
		/// </summary>
		private double Flow
		{
			get { return _Flow; }
			set
			{ 
				if( value != _Flow )
				{
					_Flow = value;
                    threadSafe_SetAnimationImage();
				}
			}
		}
		private double ExportLimit
		{
			get { return _ExportLimit; }
			set
			{ 
				if( value != _ExportLimit )
				{
					_ExportLimit = value;
                    threadSafe_SetAnimationImage();
				}
			}
		}
		private double ImportLimit
		{
			get { return _ImportLimit; }
			set
			{ 
				if( _ImportLimit != value )
				{
					_ImportLimit = value;
                    threadSafe_SetAnimationImage();
				}
			}
		}

		/// <summary>
		/// Maps the row's text to a direction by exact, case-sensitive match, so "north" or an
		/// empty string throws ArgumentException. It is read on each redraw and never cached.
		/// </summary>
		private FlowDirection PositiveDirection
		{
			get
			{
				FlowDirection fd = FlowDirection.None;
				
				switch( this.mapInterconnectorRow.PositiveFlowDirection )
				{
					case "North":
						fd = FlowDirection.North;
						break;
					case "South":
						fd = FlowDirection.South;
						break;
					case "East":
						fd = FlowDirection.East;
						break;
					case "West":
						fd = FlowDirection.West;
						break;
					default :
						throw new ArgumentException("Positive flow direction has an invalid value");
				}
				return fd;
			}
		}

		/// <summary>
		/// Zero flow returns None without reading PositiveDirection. Otherwise a positive flow
		/// points the configured way and a negative flow the opposite way: with West as positive,
		/// Flow -120 resolves to East.
		/// </summary>
		private FlowDirection Direction
		{

			get
			{
				FlowDirection result = FlowDirection.None;
				
				if( Flow == 0 )
					return result;
				
				switch( PositiveDirection )
				{
					case FlowDirection.North:
						result = Flow > 0 ? FlowDirection.North : FlowDirection.South;
						break;
					case FlowDirection.South:
						result = Flow > 0 ? FlowDirection.South : FlowDirection.North;
						break;
					case FlowDirection.East:
						result = Flow > 0 ? FlowDirection.East : FlowDirection.West;
						break;
					case FlowDirection.West:
						result = Flow > 0 ? FlowDirection.West : FlowDirection.East;
						break;
				}
				return result;
			}
		}

        /// <summary>
        /// Depends only on the configured axis, not on the flow, so a link with zero flow still
        /// gets a horizontal or vertical idle image; an invalid direction text throws here just as
        /// in PositiveDirection.
        /// </summary>
        private bool IsHorizontal
        {
            get 
            {
                return PositiveDirection == FlowDirection.East || PositiveDirection == FlowDirection.West;
            }
        }

		/// <summary>
		/// Both bounds are inclusive: with ImportLimit -500 and ExportLimit 800, flows of -500 and
		/// 800 are constrained and 799 is not. Under the starting limits only flows at the very
		/// ends of the double range qualify.
		/// </summary>
		private bool IsConstrained
		{
			get
			{
				return (Flow <= ImportLimit || Flow >= ExportLimit);
			}
		}		

		/// <summary>
		/// Each image-name property returns the row's file name when the column is set, otherwise
		/// its default, and reads the row again on every call.
		/// </summary>
		public string NoneHorizontalImage
		{
			get
			{
                if (mapInterconnectorRow.IsNoneHorizontalImageNull())
                {
					return DefaultNoneHorizontalImage;
				}
				else
				{
					return mapInterconnectorRow.NoneHorizontalImage;
				}
			}
		}

		public string ConstrainedNoneHorizontalImage
		{
			get
			{
				if (mapInterconnectorRow.IsConstrainedNoneHorizontalImageNull())
				{
					return DefaultConstrainedNoneHorizontalImage;
				}
				else
				{
                    return mapInterconnectorRow.ConstrainedNoneHorizontalImage;
				}
			}
		}

        public string NoneVerticalImage
        {
			get
			{
                if (mapInterconnectorRow.IsNoneVerticalImageNull())
                {
                    return DefaultNoneVerticalImage;
                }
                else
                {
                    return mapInterconnectorRow.NoneVerticalImage;
                }
			}
		}

        public string ConstrainedNoneVerticalImage
        {
            get
            {
                if (mapInterconnectorRow.IsConstrainedNoneVerticalImageNull())
                {
                    return DefaultConstrainedNoneVerticalImage;
                }
                else
                {
                    return mapInterconnectorRow.ConstrainedNoneVerticalImage;
                }
            }
        }

        public string NorthImage
		{
			get
			{
                if (mapInterconnectorRow.IsNorthImageNull())
				{
					return DefaultNorthImage;
				}
				else
				{
					return mapInterconnectorRow.NorthImage;
				}
			}

		}

		public string ConstrainedNorthImage
		{
			get
			{
				if (mapInterconnectorRow.IsConstrainedNorthImageNull())
				{
					return DefaultConstrainedNorthImage;
				}
				else
				{
                    return mapInterconnectorRow.ConstrainedNorthImage;
				}
			}
		}

		public string SouthImage
		{
			get
			{
                if (mapInterconnectorRow.IsSouthImageNull())
				{
					return DefaultSouthImage;
				}
				else
				{
                    return mapInterconnectorRow.SouthImage;
				}
			}

		}

		public string ConstrainedSouthImage
		{
			get
			{
				if (mapInterconnectorRow.IsConstrainedSouthImageNull())
				{
					return DefaultConstrainedSouthImage;
				}
				else
				{
                    return mapInterconnectorRow.ConstrainedSouthImage;
				}
			}
		}

		public string EastImage
		{
			get
			{
                if (mapInterconnectorRow.IsEastImageNull())
				{
					return DefaultEastImage;
				}
				else
				{
                    return mapInterconnectorRow.EastImage;
				}
			}

		}

		public string ConstrainedEastImage
		{
			get
			{
				if (mapInterconnectorRow.IsConstrainedEastImageNull())
				{
					return DefaultConstrainedEastImage;
				}
				else
				{
                    return mapInterconnectorRow.ConstrainedEastImage;
				}
			}
		}

		public string WestImage
		{
			get
			{
				if (mapInterconnectorRow.IsWestImageNull())
				{
					return DefaultWestImage;
				}
				else
				{
					return mapInterconnectorRow.WestImage;
				}
			}

		}

		public string ConstrainedWestImage
		{
			get
			{
				if (mapInterconnectorRow.IsConstrainedWestImageNull())
				{
					return DefaultConstrainedWestImage;
				}
				else
				{
					return mapInterconnectorRow.ConstrainedWestImage;
				}
			}
		}

        /// <summary>
        /// Each bitmap property loads its file from GraphicsFolder on first access and then returns
        /// the same cached instance, so a later change to the row's file name has no effect. A
        /// missing or unreadable file makes the Bitmap constructor throw at that first draw.
        /// </summary>
        protected Bitmap NoneHorizontalBitmap
        {
            get
            {
                if (_NoneHorizontalBitmap == null)
                {
                    string graphicPath = Path.Combine(GraphicsFolder, this.NoneHorizontalImage);
                    _NoneHorizontalBitmap = new Bitmap(graphicPath);
                }
                return _NoneHorizontalBitmap;
            }
        }

        protected Bitmap ConstrainedNoneHorizontalBitmap
        {
            get
            {
                if (_ConstrainedNoneHorizontalBitmap == null)
                {
                    string graphicPath = Path.Combine(GraphicsFolder, this.ConstrainedNoneHorizontalImage);
                    _ConstrainedNoneHorizontalBitmap = new Bitmap(graphicPath);
                }
                return _ConstrainedNoneHorizontalBitmap;
            }
        }

        protected Bitmap NoneVerticalBitmap
        {
            get
            {
                if (_NoneVerticalBitmap == null)
                {
                    string graphicPath = Path.Combine(GraphicsFolder, this.NoneVerticalImage);
                    _NoneVerticalBitmap = new Bitmap(graphicPath);
                }
                return _NoneVerticalBitmap;
            }
        }

        protected Bitmap ConstrainedNoneVerticalBitmap
        {
            get
            {
                if (_ConstrainedNoneVerticalBitmap == null)
                {
                    string graphicPath = Path.Combine(GraphicsFolder, this.ConstrainedNoneVerticalImage);
                    _ConstrainedNoneVerticalBitmap = new Bitmap(graphicPath);
                }
                return _ConstrainedNoneVerticalBitmap;
            }
        }

        protected Bitmap NorthBitmap
		{
			get
			{
				if( _NorthBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.NorthImage );
					_NorthBitmap = new Bitmap( graphicPath );
				}
				return _NorthBitmap;
			}
		}

		protected Bitmap ConstrainedNorthBitmap
		{
			get
			{
				if( _ConstrainedNorthBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.ConstrainedNorthImage );
					_ConstrainedNorthBitmap = new Bitmap( graphicPath );
				}
				return _ConstrainedNorthBitmap;
			}
		}

		protected Bitmap SouthBitmap
		{
			get
			{
				if( _SouthBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.SouthImage );
					_SouthBitmap = new Bitmap( graphicPath );
				}
				return _SouthBitmap;
			}
		}

		protected Bitmap ConstrainedSouthBitmap
		{
			get
			{
				if( _ConstrainedSouthBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.ConstrainedSouthImage );
					_ConstrainedSouthBitmap = new Bitmap( graphicPath );
				}
				return _ConstrainedSouthBitmap;
			}
		}

		protected Bitmap EastBitmap
		{
			get
			{
				if( _EastBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.EastImage );
					_EastBitmap = new Bitmap( graphicPath );
				}
				return _EastBitmap;
			}
		}

		protected Bitmap ConstrainedEastBitmap
		{
			get
			{
				if( _ConstrainedEastBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.ConstrainedEastImage );
					_ConstrainedEastBitmap = new Bitmap( graphicPath );
				}
				return _ConstrainedEastBitmap;
			}
		}

		protected Bitmap WestBitmap
		{
			get
			{
				if( _WestBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.WestImage );
					_WestBitmap = new Bitmap( graphicPath );
				}
				return _WestBitmap;
			}
		}

		protected Bitmap ConstrainedWestBitmap
		{
			get
			{
				if( _ConstrainedWestBitmap == null )
				{
					string graphicPath = Path.Combine( GraphicsFolder, this.ConstrainedWestImage );
					_ConstrainedWestBitmap = new Bitmap( graphicPath );
				}
				return _ConstrainedWestBitmap;
			}
		}
		#endregion

        private delegate void SetAnimationImageDelegate();
        /// <summary>
        /// Setters can run on a checker's thread. In that case the redraw is posted with
        /// BeginInvoke to the control's thread and this call returns at once; otherwise it redraws
        /// inline. Redraws are not merged: three changes queue three calls, and each one uses the
        /// values current when it runs.
        /// </summary>
        private void threadSafe_SetAnimationImage()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetAnimationImageDelegate(SetAnimationImage));
                return;
            }
            SetAnimationImage();
        }

		/// <summary>
		/// Uses the constrained set when the flow is at or beyond a limit, otherwise the plain set,
		/// then picks within that set by Direction. Example: Flow 0 with ImportLimit 0 is
		/// constrained and has direction None, so a horizontal link shows
		/// ConstrainedNoneHorizontalBitmap. The picture box only references the cached bitmap; the
		/// cache fields own it.
		/// </summary>
		private void SetAnimationImage()
		{
			if( this.IsConstrained == false )
			{
				switch( Direction )
				{
					case FlowDirection.North:
						animation_PictureBox.Image = this.NorthBitmap;
						break;
					case FlowDirection.South: 
						animation_PictureBox.Image = this.SouthBitmap;
						break;
					case FlowDirection.East:
						animation_PictureBox.Image = this.EastBitmap;
						break;
					case FlowDirection.West:
						animation_PictureBox.Image = this.WestBitmap;
						break;
					case FlowDirection.None:
						animation_PictureBox.Image = this.IsHorizontal ? NoneHorizontalBitmap : NoneVerticalBitmap;
						break;
				}
			}
			else
			{
				switch( Direction )
				{
					case FlowDirection.North:
						animation_PictureBox.Image = this.ConstrainedNorthBitmap;
						break;
					case FlowDirection.South: 
						animation_PictureBox.Image = this.ConstrainedSouthBitmap;
						break;
					case FlowDirection.East:
						animation_PictureBox.Image = this.ConstrainedEastBitmap;
						break;
					case FlowDirection.West:
						animation_PictureBox.Image = this.ConstrainedWestBitmap;
						break;
					case FlowDirection.None:
						animation_PictureBox.Image = IsHorizontal ? ConstrainedNoneHorizontalBitmap : ConstrainedNoneVerticalBitmap;
						break;
				}
			}
		}
	}
}
