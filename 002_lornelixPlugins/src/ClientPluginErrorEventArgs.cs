using System;

namespace lornelix.Plugins
{
	/// <summary>
	/// Represents the event data for the ClientPluginError event.
	/// </summary>
	public class ClientPluginErrorEventArgs : EventArgs
	{
		#region ClientPluginErrorEventArgs Members
		/// <summary>
		/// The exception is kept exactly as passed; null is accepted.
		/// </summary>
		private readonly Exception _Error;
		#endregion

		#region ClientPluginErrorEventArgs Constructors

		/// <summary>
		/// Constructs an ClientPluginErrorEventArgs instance.
		/// </summary>
		/// <param name="ex">The exception being reported</param>
		public ClientPluginErrorEventArgs(Exception ex)
		{
			// No copy is made, so Error returns this same exception instance.
			_Error = ex;
		}

    #endregion

    #region Public Accessors

		/// <summary>
		/// Exception associated with the ClientPluginError event.
		/// </summary>
		public Exception Error 
		{
			get 
			{
				return _Error;
			}
		}
		#endregion
	}
}
