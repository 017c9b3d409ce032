/*
 * Reports a clicked link fragment and the click point. QueryTextBox converts that point to screen
 * coordinates with PointToScreen before raising QueryLinkClicked.
 */
using System;
using System.Drawing;

namespace lornelix.Plugins.Analysis;
public class QueryLinkClickedEventArgs : EventArgs
{
    protected ControlQueryFragment fragment;
    protected Point location;

    public QueryLinkClickedEventArgs(ControlQueryFragment f, Point loc)
    {
        fragment = f;
        location = loc;
    }

    public ControlQueryFragment Fragment
    {
        get { return fragment; }
    }

    public Point Location
    {
        get { return location; }
    }
}
