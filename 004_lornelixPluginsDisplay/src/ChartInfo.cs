using System;
using System.Collections.Generic;

namespace lornelix.Plugins.Display
{
	/// <summary>
	/// Identifies a chart by ID, display name and ordered node list.
	/// </summary>
	[Serializable]
	public class ChartInfo
	{
		#region Private Data Members

		private List<string> _Nodes;
		private string _ID;
		private string _DisplayName;

		#endregion

		#region Constructors

		public ChartInfo()
		{
		}

		public ChartInfo(List<string> nodes,
			string id,
			string displayName)
		{
			_Nodes = nodes;
			_ID = id;
			_DisplayName = displayName;
		}

		#endregion

		#region Properties

		public List<string> Nodes
		{
			get
			{
				return _Nodes;
			}
			set
			{
				_Nodes = value;
			}
		}

		public string ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return _DisplayName;
			}
			set
			{
				_DisplayName = value;
			}
		}

		#endregion

		#region Equals and GetHashCode

		/// <summary>
		/// Equal objects always share an ID, so hashing on ID alone agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
            // We anticipat the users to be creating many charts using the same list
            // of nodes simultaneously, so only use the ID to hash
			return _ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ChartInfo))
			{
				return false;
			}

			ChartInfo info = (ChartInfo)obj;

			if (_ID != info._ID)
			{
				return false;
			}

			if (_DisplayName != info._DisplayName)
			{
				return false;
			}

			// A missing node list equals only another missing one.
			if ((_Nodes == null) || (info._Nodes == null))
			{
				return _Nodes == info._Nodes;
			}

			// The counts are checked first so the loop can index both lists. Nodes are compared in
			// order, so the same nodes in a different order are not equal.
			if (_Nodes.Count != info._Nodes.Count)
			{
				return false;
			}

			// Check each node in turn
			for (int i = 0; i < _Nodes.Count; i++)
			{
				if (_Nodes[i] != info._Nodes[i])
				{
					return false;
				}
			}

			// Otherwise
			return true;
		}

		#endregion
	}
}
