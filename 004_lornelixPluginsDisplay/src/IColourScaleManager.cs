namespace lornelix.Plugins.Display
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds the colour scales: hands out editable copies and takes back the edited ones.
    /// </summary>
    public interface IColourScaleManager
    {
        List<ColourScale> GetEditableColourScales();
        void ApplyEditedColourScales(List<ColourScale> editedScales);
        IColourGetter GetColourScale(string scaleID);
    }
}
