namespace lornelix.Plugins.Display
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Maps a value onto a colour. Changed is raised when the mapping changes.
    /// </summary>
    public interface IColourGetter
    {
        Color GetColour(double valueToScale);
        event EventHandler Changed;
    }
}
