namespace lornelix.Plugins.Display
{
    using System;

    /// <summary>
    /// Represents an exception that is throw when the user settings cannot be saved 
    /// </summary>
    public class CouldNotSaveSettingsException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the CouldNotSaveSettingsException class.
        /// </summary>
        public CouldNotSaveSettingsException(string message, Exception innerException) : base(message, innerException) {}

        /// <summary>
        /// Initializes a new instance of the CouldNotSaveSettingsException class.
        /// </summary>
        public CouldNotSaveSettingsException(string message) : base(message) {}
    }
}
