using System;
using System.Windows.Forms;

namespace lornelix.Plugins
{
	/// <summary>
	/// Base class for implementing the IClientPlugin.
	/// </summary>
	public abstract class ClientPluginBase : IClientPlugin
	{
		#region Members

		// Support for the IDisposable interface
		private bool _IsDisposed = false; // Set to true when the object is disposed

		#endregion

		#region IDispose methods

		/// <summary>
		/// Gets a value indicating whether the object is disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return _IsDisposed; }
		}

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// The finalizer would only repeat Dispose(false), which the _IsDisposed guard already
			// turns into a no-op, so suppressing it just skips the finalization queue.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the unmanaged resources and disposes of the managed resources
		///	by performing actions defined in the derived class.
		/// </summary>
		/// <param name="disposeManagedResources">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected void Dispose(bool disposeManagedResources)
		{
			// Repeated Dispose calls do nothing, so each cleanup override runs at most once per
			// instance.
			if (!_IsDisposed)
			{
				// This is false when called from the finalizer, because other managed objects may
				// already have been finalized by then.
				if (disposeManagedResources)
				{
					DisposeManagedResources();
				}

				DisposeUnmanagedResources();

				// The flag is set only after both overrides return, so if one throws, a later
				// Dispose call runs cleanup again.
				_IsDisposed = true;
			}
		}

		/// <summary>
		/// Called by the derived classes to check whether the object is disposed.
		/// </summary>
		protected void CheckDisposed()
		{
			if (_IsDisposed)
				throw new ObjectDisposedException(ToString());
		}

		/// <summary>
		/// Dispose the managed resources maintained by this object.  This is overridden by the derived class.
		/// </summary>
		protected virtual void DisposeManagedResources()
		{
		}

		/// <summary>
		/// Dispose the unmanaged resources maintained by this object.  This is overridden by the derived class.
		/// </summary>
		protected virtual void DisposeUnmanagedResources()
		{
		}
		#endregion

		#region ClientPluginBase Constructor and Destructor

		/// <summary>
		/// Constructor for the ClientPluginBase class.
		/// </summary>
		protected ClientPluginBase()
		{

		}

		/// <summary>
		/// Destructor for the ClientPluginBase class.
		/// </summary>
		~ClientPluginBase()
		{
			Dispose(false); // Cleanup only the unmanaged resources
		}
		#endregion

		#region IClientPlugin Members

		public abstract string SortKey { get; }
		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract UserControl Interface { get; }
		public abstract Menu Menu { get; }

		public abstract void Lock();

		public abstract void Unlock();

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares another object to this plugin instance to determine sorting order.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public int CompareTo(object obj)
		{
			// First confirm that the object is the correct type
			if (obj.GetType().GetInterface(typeof(IClientPlugin).Name) == null)
			{
				// Throw an exception for a type mismatch
				throw new ArgumentException("Incorrect type", "obj");
			}

			// Cast object as client plugin
			IClientPlugin clientPlugin = (IClientPlugin)obj;

			// Compare Sort Keys first
			if (SortKey != clientPlugin.SortKey)
			{
				// Ordering is by SortKey, then Name, then Description, then full type name. These
				// properties must be non-null for the comparison to work.
				return SortKey.CompareTo(clientPlugin.SortKey);
			}

			// Sort Keys are same compare names
			if (Name != clientPlugin.Name)
			{
				return Name.CompareTo(clientPlugin.Name);
			}

			// Sort Keys and Name are same compare Descriptions
			if (Description != clientPlugin.Description)
			{
				return Description.CompareTo(clientPlugin.Description);
			}

			// Compare the type name - the last thing to do
			return GetType().FullName.CompareTo(clientPlugin.GetType().FullName);
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Compares another instance of the same object type to this object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// An exact runtime type match is required, so an instance of a subclass is never equal
			// even when CompareTo returns 0.
			if (obj == null || obj.GetType() != GetType()) return false;
			return CompareTo(obj) == 0;
		}

		/// <summary>
		/// Generates a hash code based on the following data: Name, Description, SortKey, and Type
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Equal objects share all four inputs and so get the same hash. The product wraps on
			// overflow in the default unchecked context.
			return Name.GetHashCode() * Description.GetHashCode() * SortKey.GetHashCode() * GetType().FullName.GetHashCode();
		}

		#endregion

		#region Overloaded Operators

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="clientPluginBase1"></param>
		/// <param name="clientPluginBase2"></param>
		/// <returns></returns>
		public static bool operator ==(ClientPluginBase clientPluginBase1, ClientPluginBase clientPluginBase2)
		{
			// Two null operands are equal. A null right operand gives false through Equals.
			if (ReferenceEquals(clientPluginBase1, null))
				return ReferenceEquals(clientPluginBase2, null);
			return clientPluginBase1.Equals(clientPluginBase2);
		}

	/// <summary>
	/// Not Equals operator
	/// </summary>
	/// <param name="clientPluginBase1"></param>
	/// <param name="clientPluginBase2"></param>	
	/// <returns></returns>
	public static bool operator !=(ClientPluginBase clientPluginBase1, ClientPluginBase clientPluginBase2)
	{
		// This is defined through == so the two operators can never disagree.
		return !(clientPluginBase1 == clientPluginBase2);
	}

		/// <summary>
		/// Less than operator.
		/// </summary>
		/// <param name="clientPluginBase1"></param>
		/// <param name="clientPluginBase2"></param>
		/// <returns></returns>
		public static bool operator <(ClientPluginBase clientPluginBase1, ClientPluginBase clientPluginBase2)
		{
			// The left operand must be non-null; CompareTo is called on it directly.
			return clientPluginBase1.CompareTo(clientPluginBase2) < 0;
		}

		/// <summary>
		/// Greater than operator.
		/// </summary>
		/// <param name="clientPluginBase1"></param>
		/// <param name="clientPluginBase2"></param>
		/// <returns></returns>
		public static bool operator >(ClientPluginBase clientPluginBase1, ClientPluginBase clientPluginBase2)
		{
			return clientPluginBase1.CompareTo(clientPluginBase2) > 0;
		}


		#endregion

		#region ClientPluginBase Public Event

		/// <summary>
		/// Event for reporting errors to the client plugin manager.
		/// </summary>
		public event ClientPluginErrorEventHandler ClientPluginError;

		/// <summary>
		/// Raises the ClientPluginError event from the derived object.
		/// </summary>
		/// <param name="e"></param>
		protected void OnClientPluginError(ClientPluginErrorEventArgs e)
		{
			// The event is null while nothing is subscribed.
			if (ClientPluginError != null)
			{
				// Raise the event
				ClientPluginError(this, e);
			}
		}


		#endregion

		#region IClientPlugin Members


		/// <summary>
		/// Called by the ClientPluginManager after it has loaded all plug-ins.  
		/// </summary>
		public virtual void Start()
		{
			// By default this does nothing.
		}

		#endregion
	}
}
