namespace lornelix.Plugins.Display
{
    using System;

    /// <summary>
    /// When a setting last changed (UTC) and its state. Kept with the setting in the overrides file.
    /// </summary>
    public class SettingsInfo
    {
        public SettingsInfo()
        {
            //used for serialisation
        }

        public SettingsInfo(DateTime lastChanged, SettingsState state)
        {
            LastChanged = lastChanged;
            State = state;
        }

        public DateTime LastChanged { get; set; }
        public SettingsState State { get; set; }
    }
}
