namespace lornelix.Plugins.Display
{
    /// <summary>
    /// How a chart's price axis is scaled. The names are shown in the axis combo and stored by name.
    /// </summary>
    public enum ChartAxisMode
    {
        Automatic = 0,
        Static = 1
    }
}
