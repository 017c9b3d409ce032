namespace lornelix.Plugins.Display
{
    using System;

    /// <summary>
    /// Represents an exception that is throw when the user settings cannot be loaded 
    /// </summary>
    public class CouldNotLoadSettingsException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the CouldNotLoadSettingsException class.
        /// </summary>
        public CouldNotLoadSettingsException(string message, Exception innerException) : base(message, innerException) {}

        /// <summary>
        /// Initializes a new instance of the CouldNotLoadSettingsException class.
        /// </summary>
        public CouldNotLoadSettingsException(string message) : base(message) {}
    }
}
