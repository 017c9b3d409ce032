namespace lornelix.Plugins.Display
{
    /// <summary>
    /// Where a kept setting stands against its stored copy.
    /// </summary>
    public enum SettingsState
    {
        New,
        Unchanged,
        Modified,
        Deleted
    }
}
