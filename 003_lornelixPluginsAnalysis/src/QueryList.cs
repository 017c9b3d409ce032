/*
 * A serializable list of AnalysisInput items labelled with a QueryType string. Each member
 * forwards to the inner CollectionBase list and adds only the typing and the cast to
 * AnalysisInput.
 */
using System.Collections;

namespace lornelix.Plugins.Analysis;
[System.Serializable]
public class QueryList : CollectionBase
{
    private string queryType = string.Empty;

    public QueryList(string queryType)
    {
        this.queryType = queryType;
    }

    public QueryList() { }

    public string QueryType
    {
        get { return queryType; }
        set { queryType = value; }
    }

    /// <summary>
    /// Returns the index at which the item was stored, which is the new last index.
    /// </summary>
    public int Add(AnalysisInput ai)
    {
        return List.Add(ai);
    }

    public void Insert(int i, AnalysisInput ai)
    {
        List.Insert(i, ai);
    }

    public void Remove(AnalysisInput ai)
    {
        List.Remove(ai);
    }

    public bool Contains(AnalysisInput ai)
    {
        return List.Contains(ai);
    }

    public int IndexOf(AnalysisInput ai)
    {
        return List.IndexOf(ai);
    }

    public void CopyTo(AnalysisInput[] ai, int i)
    {
        List.CopyTo(ai, i);
    }

    public AnalysisInput this[int i]
    {
        get { return (AnalysisInput)List[i]; }
        set { List[i] = value; }
    }
}
