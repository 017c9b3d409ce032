/*
 * A piece of query text that can be shown or hidden. Setting Text or Visible raises TextChanged,
 * which QueryTextBox handles by rebuilding its display. Link is false here. Subclasses may
 * override it, and the text box styles and hit-tests fragments where it is true.
 */
using System.ComponentModel;

namespace lornelix.Plugins.Analysis;
public class QueryFragment : Component
{
    protected System.ComponentModel.Container components;
    protected bool visible = true;
    protected string text = string.Empty;
    public event QueryFragmentTextChangedEventHandler TextChanged;

    public QueryFragment()
    {
        InitializeComponent();
    }

    public QueryFragment(System.ComponentModel.IContainer container)
    {
        // Registering with the container makes disposing the container also dispose this fragment.
        container.Add(this);
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            if (components != null)
                components.Dispose();
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
    #endregion


    public bool Visible
    {
        get { return visible; }
        set
        {
            visible = value;
            // Raises TextChanged even though the text is the same, because showing or hiding a
            // fragment changes the rendered query.
            OnTextChanged(new QueryFragmentTextChangedEventArgs(this));
        }
    }

    public virtual bool Link
    {
        get { return false; }
    }

    public virtual string Text
    {
        get { return text; }
        set
        {
            text = value;
            OnTextChanged(new QueryFragmentTextChangedEventArgs(this));
        }
    }

    public int Length
    {
        // Reads the virtual Text, so overrides also set the length used for layout and
        // hit-testing.
        get { return Text.Length; }
    }

    protected virtual void OnTextChanged(QueryFragmentTextChangedEventArgs e)
    {
        if (TextChanged != null)
            TextChanged(this, e);
    }

}
