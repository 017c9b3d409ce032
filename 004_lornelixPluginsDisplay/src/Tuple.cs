namespace lornelix.Plugins.Display
{
    /// <summary>
    /// A settable pair. XmlSerializer keeps lists of it, so it has a parameterless constructor
    /// and public First/Second (System.Tuple has neither).
    /// </summary>
    public class Tuple<T1, T2>
    {
        public Tuple()
        {
        }

        public Tuple(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; set; }
        public T2 Second { get; set; }
    }
}
