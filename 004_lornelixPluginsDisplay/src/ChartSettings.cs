/*
 * Holds a chart's price axis settings, a template as raw bytes and a map from string keys to
 * on/off display statuses. The map is marked XmlIgnore and reaches XML through
 * _x_PriceThresholdDisplayStatuses, which converts it to and from DictionaryEntry arrays. Equals
 * compares contents rather than references: the axis by value, the template byte by byte and the
 * map key by key. GetHashCode uses only parts of that data, so equal objects hash alike. DeepCopy
 * gives a copy that shares no mutable array or dictionary with the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace lornelix.Plugins.Display
{
	[Serializable]
	public class ChartSettings
	{
		#region Private Data Members

		private AxisSettings _PriceAxis;
		private byte[] _ChartTemplate;
		private Dictionary<string, bool> _PriceThresholdDisplayStatuses;

		#endregion

		#region Constructors

		public ChartSettings()
		{
		}

		public ChartSettings(AxisSettings priceAxis,
			byte[] chartTemplate,
			Dictionary<string, bool> thresholdDisplayStatuses)
		{
			_PriceAxis = priceAxis;
			_ChartTemplate = chartTemplate;
			_PriceThresholdDisplayStatuses = thresholdDisplayStatuses;
		}

		#endregion

		#region Properties

		[XmlIgnore]
		public Dictionary<string, bool> PriceThresholdDisplayStatuses
		{
			get
			{
				return _PriceThresholdDisplayStatuses;
			}
			set
			{
				_PriceThresholdDisplayStatuses = value;
			}
		}

		/// <summary>
		/// Exposes the dictionary as an array of entries so that it can be XML serialised.
		/// </summary>
		[XmlArray("PriceThresholdDisplayStatuses"),
			XmlArrayItem("PriceThresholdDisplayStatus",
			typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_PriceThresholdDisplayStatuses
		{
			// A null map serialises as an empty array. Otherwise each pair becomes one
			// DictionaryEntry, in the dictionary's enumeration order.
			get
			{
				// Returns an empty array of key/value pairs
				if (_PriceThresholdDisplayStatuses == null)
				{
					return new DictionaryEntry[0];
				}
				else
				{
					DictionaryEntry[] entries = new DictionaryEntry[_PriceThresholdDisplayStatuses.Count];

					int i = 0;
					foreach (KeyValuePair<string, bool> pair in _PriceThresholdDisplayStatuses)
					{
						DictionaryEntry entry = new DictionaryEntry();
						entry.Key = pair.Key;
						entry.Value = pair.Value;

						entries[i] = entry;

						i++;
					}

					return entries;
				}
			}
			set
			{
				// An empty array leaves the current map as it is, whether null or filled. A
				// non-empty one replaces the contents. Keys must be strings and values bools, or
				// the casts throw; a repeated key makes Add throw ArgumentException.
				if (value.Length > 0)
				{
					if (_PriceThresholdDisplayStatuses == null)
					{
						_PriceThresholdDisplayStatuses = new Dictionary<string, bool>();
					}

					// Reload the dictionary
					_PriceThresholdDisplayStatuses.Clear();

					for (int i = 0; i < value.Length; i++)
					{
						_PriceThresholdDisplayStatuses.Add((string)value[i].Key, (bool)value[i].Value);
					}
				}
			}
		}

		public AxisSettings PriceAxis
		{
			get
			{
				return _PriceAxis;
			}
			set
			{
				_PriceAxis = value;
			}
		}

		public byte[] ChartTemplate
		{
			get
			{
				return _ChartTemplate;
			}
			set
			{
				_ChartTemplate = value;
			}
		}

		#endregion

		#region Equals and GetHashCode

		/// <summary>
		/// Built from what Equals compares: the axis, the template length and the number of
		/// display statuses.
		/// </summary>
		public override int GetHashCode()
		{
			// Two null parts and two empty parts both add 0. For example, an axis hash h, a
			// template of 3 bytes and 2 statuses give h ^ 3 ^ 2, which is h ^ 1.
			int hash = (_PriceAxis == null) ? 0 : _PriceAxis.GetHashCode();
			hash ^= (_ChartTemplate == null) ? 0 : _ChartTemplate.Length;
			return hash ^ ((_PriceThresholdDisplayStatuses == null) ? 0 : _PriceThresholdDisplayStatuses.Count);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (!(obj is ChartSettings))
			{
				return false;
			}

			ChartSettings s = (ChartSettings)obj;

			// Check axis
			if ((this._PriceAxis != null) || (s._PriceAxis != null))
			{
				// AxisSettings.Equals returns false for a null argument, so this also fails when
				// only the other axis is null.
				if ((this._PriceAxis == null) || !this._PriceAxis.Equals(s._PriceAxis))
				{
					return false;
				}
			}

			// Check charts
			if ((this._ChartTemplate != null) || (s._ChartTemplate != null))
			{
				if ((this._ChartTemplate == null) || (s._ChartTemplate == null))
				{
					return false;
				}

				if (this._ChartTemplate.Length != s._ChartTemplate.Length)
				{
					return false;
				}

				for (int i = 0; i < this._ChartTemplate.Length; i++)
				{
					if (this._ChartTemplate[i] != s._ChartTemplate[i])
					{
						return false;
					}
				}
			}

			// Null on both sides counts as equal. Otherwise the dictionaries are compared by count,
			// by key set, checked in both directions, and by the status of each key.
			if ((this._PriceThresholdDisplayStatuses != null) || (s._PriceThresholdDisplayStatuses != null))
			{
				if ((this._PriceThresholdDisplayStatuses == null) || (s._PriceThresholdDisplayStatuses == null))
				{
					return false;
				}

				if (this._PriceThresholdDisplayStatuses.Count != s._PriceThresholdDisplayStatuses.Count)
				{
					return false;
				}

				foreach (string key in this._PriceThresholdDisplayStatuses.Keys)
				{
					if (!s._PriceThresholdDisplayStatuses.ContainsKey(key)
						|| (s._PriceThresholdDisplayStatuses[key] != this._PriceThresholdDisplayStatuses[key]))
					{
						// The right hand side does not have this key, or shows it differently
						return false;
					}
				}

				foreach (string key in s._PriceThresholdDisplayStatuses.Keys)
				{
					if (!this._PriceThresholdDisplayStatuses.ContainsKey(key))
					{
						// The left hand side does not have this key
						return false;
					}
				}
			}

			return true;
		}

		#endregion

		/// <summary>
		/// AxisSettings.DeepCopy builds a fresh object, the template bytes go into a new array and
		/// the pairs into a new dictionary. Null parts stay null in the copy.
		/// </summary>
		public ChartSettings DeepCopy()
		{
			AxisSettings newPriceAxis = null;
			if (this.PriceAxis != null)
			{
				newPriceAxis = this.PriceAxis.DeepCopy();
			}

			byte[] newChartTemplate = null;
			if (this._ChartTemplate != null)
			{
				newChartTemplate = new byte[this._ChartTemplate.Length];
				Array.Copy(this._ChartTemplate, newChartTemplate, this._ChartTemplate.Length);
			}

			Dictionary<string, bool> newDict = null;
			if (this._PriceThresholdDisplayStatuses != null)
			{
				newDict = new Dictionary<string, bool>();
				foreach (KeyValuePair<string, bool> entry in _PriceThresholdDisplayStatuses)
				{
					newDict.Add(entry.Key, entry.Value);
				}
			}

			return new ChartSettings(newPriceAxis, newChartTemplate, newDict);
		}

	}
}
