namespace lornelix.Plugins.Display
{
    /// <summary>
    /// A setting that is kept by its ID.
    /// </summary>
    public interface ISetting
    {
        string GetID();
    }
}
