/*
 * A read-only rich text box that shows its fragments as one line, with a space after each visible
 * fragment and link fragments coloured and underlined. Fragment changes, link style changes and
 * list changes all trigger a full rebuild through SuspendableRefresh, and callers can batch these
 * by holding the SuspendRefresh token. Mouse handling finds the fragment under the pointer by
 * repeating the same length-plus-space layout, and raises QueryLinkClicked on a link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using LorneLix.Disposables;

namespace lornelix.Plugins.Analysis;
public class QueryTextBox : RichTextBox
{
    FragmentList fragments;
    Color linkColor = Color.Blue;
    Font linkFont;
    bool mouseClicked = false;
    public event QueryLinkClickedEventHandler QueryLinkClicked;

    int SuspendedRefreshCalls;
    IDisposable _RefreshSuspended;

    public QueryTextBox()
        : this(new FragmentList())
    {
    }
    public QueryTextBox(FragmentList frags)
    {
        Font = new Font(Font.FontFamily, 12F);
        linkFont = new Font(Font.FontFamily, Font.Size, FontStyle.Underline);
        fragments = frags;
        ReadOnly = true;
        foreach (QueryFragment f in fragments)
            f.TextChanged += new QueryFragmentTextChangedEventHandler(fragment_TextChanged);
    }

    private void RefreshText()
    {
        Text = string.Empty;
        foreach (QueryFragment f in fragments)
            if (f.Visible)
            {
                if (f.Link)
                {
                    int selstart = TextLength;
                    int sellen = f.Length;
                    if (sellen > 0)
                    {
                        AppendText(f.Text);
                        Select(selstart, sellen);
                        SelectionColor = linkColor;
                        SelectionFont = linkFont;
                        // Collapses the selection at the end and resets the font and colour, so
                        // text appended later is not styled as a link.
                        Select((selstart + sellen), 0);
                        SelectionFont = Font;
                        SelectionColor = ForeColor;
                    }
                }
                else if (f.Length > 0)
                    AppendText(f.Text);
                // Each visible fragment, even an empty one, adds one space, and FragmentUnderMouse
                // counts Length + 1 to match.
                AppendText(" ");
            }
    }

    public override Cursor Cursor
    {
        get { return Cursor.Current; }
        set { base.Cursor = value; }
    }

    public override void Refresh()
    {
        RefreshText();
        base.Refresh();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        mouseClicked = false; //If we move the mouse, invalidate the clicked event
        int charIndex = GetCharIndexFromPosition(new Point(e.X, e.Y));
        QueryFragment f = FragmentUnderMouse(charIndex);
        if (f != null && f.Link)
        {
            Cursor.Current = Cursors.Hand;
        }
        else
            Cursor.Current = Cursors.Default;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // OnMouseMove clears this flag, so only a press and release with no movement in between
        // counts as a click.
        mouseClicked = true;
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (mouseClicked && e.Button == MouseButtons.Left)
        {
            mouseClicked = false;
            Point p = new Point(e.X, e.Y);
            int charIndex = GetCharIndexFromPosition(p);
            QueryFragment f = FragmentUnderMouse(charIndex);
            if (f != null && f.Link)
            {
                p = PointToScreen(p);
                OnQueryLinkClicked(new QueryLinkClickedEventArgs((ControlQueryFragment)f, p));
            }
        }
    }

    /// <summary>
    /// Returns the visible fragment whose span holds charIndex, or null for a separating space or
    /// past the end. For example, "a" and "bc" render as "a bc ". For index 2, "a" covers 0 only,
    /// so the total becomes 2 and "bc" (2 to 3) matches. Index 1 is the space and gives null.
    /// </summary>
    private QueryFragment FragmentUnderMouse(int charIndex)
    {
        int totalchars = 0;
        foreach (QueryFragment f in fragments)
        {
            if (f.Visible)
            {
                if (totalchars <= charIndex && charIndex < (totalchars + f.Length))
                    return f;
                totalchars = totalchars + f.Length + 1;
            }
        }
        return null;
    }

    protected virtual void OnQueryLinkClicked(QueryLinkClickedEventArgs e)
    {
        if (QueryLinkClicked != null)
            QueryLinkClicked(this, e);
    }

    public void AddFragment(QueryFragment f)
    {
        if (fragments == null)
            fragments = new FragmentList();
        fragments.Add(f);
        f.TextChanged += new QueryFragmentTextChangedEventHandler(fragment_TextChanged);
        SuspendableRefresh();
    }

    private void SuspendableRefresh()
    {
        // Refreshes now unless a suspension is active, in which case the request is only counted.
        if (_RefreshSuspended == null)
            Refresh();
        else
            Interlocked.Increment(ref SuspendedRefreshCalls);
    }

    public IDisposable SuspendRefresh()
    {
        // A call made during an active suspension returns the same token, so disposing it ends the
        // suspension for every holder.
        var suspend = _RefreshSuspended;
        if (suspend == null)
        {
            suspend = Disposable.Create(() =>
            {
                // Ending the suspension refreshes once if any requests were counted, however many
                // there were.
                if (SuspendedRefreshCalls > 0)
                {
                    Refresh();
                    SuspendedRefreshCalls = 0;
                }
                Interlocked.CompareExchange(ref _RefreshSuspended, null, suspend);
            });
            // Installs the new token only if no token is present. If another thread got there
            // first, its token is returned and this one is dropped.
            var installed = Interlocked.CompareExchange(ref _RefreshSuspended, suspend, null);
            if (installed != null)
                return installed;
        }

        return suspend;
    }

    public FragmentList Fragments
    {
        set
        {
            foreach (QueryFragment f in fragments)
                f.TextChanged -= fragment_TextChanged;
            fragments = value;
            foreach (QueryFragment  f in fragments)
                f.TextChanged += new QueryFragmentTextChangedEventHandler(fragment_TextChanged);
            SuspendableRefresh();
        }
        get { return fragments; }
    }

    public new void Clear()
    {
        fragments.Clear();
        base.Clear();
    }

    public Color LinkColor
    {
        get { return linkColor; }
        set
        {
            linkColor = value;
            SuspendableRefresh();
        }
    }

    public Font LinkFont
    {
        get { return linkFont; }
        set
        {
            linkFont = value;
            SuspendableRefresh();
        }
    }

    void fragment_TextChanged(object sender, QueryFragmentTextChangedEventArgs e)
    {
        SuspendableRefresh();
    }

}
