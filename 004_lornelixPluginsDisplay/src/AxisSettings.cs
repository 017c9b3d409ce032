using System;
using System.Text;
using System.Xml.Serialization;

namespace lornelix.Plugins.Display
{
	/// <summary>
	/// Serializable, with a public parameterless constructor and read/write properties, so
	/// XmlSerializer can round-trip it.
	/// </summary>
	[Serializable]
	public class AxisSettings
	{
		#region Private Data Members

		private decimal _Min;
		private decimal _Max;
		private ChartAxisMode _Mode;

		#endregion

		#region Constructors

		/// <summary>
		/// Needed for XML serialization; leaves Min and Max at zero and Mode at the enum's zero
		/// value.
		/// </summary>
		public AxisSettings()
		{
		}

		public AxisSettings(decimal min, decimal max, ChartAxisMode mode)
		{
			_Min = min;
			_Max = max;
			_Mode = mode;
		}

		#endregion

		#region Public Properties

		public decimal Min
		{
			get
			{
				return _Min;
			}
			set
			{
				_Min = value;
			}
		}

		public decimal Max
		{
			get
			{
				return _Max;
			}
			set
			{
				_Max = value;
			}
		}

		public ChartAxisMode Mode
		{
			get
			{
				return _Mode;
			}
			set
			{
				_Mode = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Return a string representation of this object, used to provide a suitable string
		/// for displaying in the properties grid.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(_Mode.ToString());

			// Modes other than Automatic and Static append nothing. For example, Static with 1.5
			// and 3 gives "Static (Min: 1.5, Max: 3)".
			switch (_Mode)
			{
				case ChartAxisMode.Automatic:
					// Nothing needed extra
					break;
				case ChartAxisMode.Static:
					// Also display the min and max values for static mode
					sb.Append(string.Format(" (Min: {0}, Max: {1})", _Min, _Max));
					break;
			}

			return sb.ToString();
		}

		#endregion

		#region Equality and Hashcodes

		/// <summary>
		/// Built from Min, Max and Mode, as Equals compares them.
		/// </summary>
		public override int GetHashCode()
		{
			return _Min.GetHashCode() ^ _Max.GetHashCode() ^ _Mode.GetHashCode();
		}

		/// <summary>
		/// Equal when Min, Max and Mode all match.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (!(obj is AxisSettings))
			{
				return false;
			}

			AxisSettings s = (AxisSettings)obj;

			if (_Min != s._Min)
			{
				return false;
			}

			if (_Max != s._Max)
			{
				return false;
			}

			if (_Mode != s._Mode)
			{
				return false;
			}

			// Otherwise
			return true;
		}

		#endregion

		/// <summary>
		/// All fields are value types, so the copy shares nothing with this instance.
		/// </summary>
		public AxisSettings DeepCopy()
		{
			return new AxisSettings(_Min, _Max, _Mode);
		}
	}
}
