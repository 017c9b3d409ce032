/*
 * Passes the fragment whose text or visibility changed to TextChanged handlers.
 */
using System;

namespace lornelix.Plugins.Analysis;
public class QueryFragmentTextChangedEventArgs : EventArgs
{
    QueryFragment fragment;

    public QueryFragmentTextChangedEventArgs(QueryFragment f)
    {
        fragment = f;
    }

    public QueryFragment Fragment
    {
        get { return fragment; }
    }
}
