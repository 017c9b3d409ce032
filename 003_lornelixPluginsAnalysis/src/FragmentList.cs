/*
 * Typed collection of QueryFragment objects. Each method forwards to CollectionBase's inner List,
 * and the indexer casts items back to QueryFragment.
 */
using System;

namespace lornelix.Plugins.Analysis
{

	/// <summary>
	/// Summary description for FragmentList.
	/// </summary>
	public class FragmentList : System.Collections.CollectionBase
	{
		public FragmentList()
		{

		}

		public int Add(QueryFragment f)
		{
			return List.Add(f);
		}

		public void Insert(int i, QueryFragment f)
		{
			List.Insert(i, f);
		}

		public void Remove(QueryFragment f)
		{
			List.Remove(f);
		}

		public bool Contains(QueryFragment f)
		{
			return List.Contains(f);
		}

		/// <summary>
		/// Returns -1 when the fragment is not in the list.
		/// </summary>
		public int IndexOf(QueryFragment f)
		{
			return List.IndexOf(f);
		}

		public void CopyTo(QueryFragment[] f, int i)
		{
			List.CopyTo(f, i);
		}

		public QueryFragment this[int i]
		{
			get{return (QueryFragment)(List[i]);}
			set{List[i] = value;}
		}
	}
}
