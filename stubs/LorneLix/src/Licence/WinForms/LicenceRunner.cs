// Stand-in for the maker's library LorneLix.Licence.WinForms (LicenceRunner). It stands in for the licence
// server and always refuses: Running is false whatever key, setting or date is present.
using System;
using System.Windows.Forms;

namespace LorneLix.Licence.WinForms
{
	public class LicenceRunner : IDisposable
	{
		public LicenceRunner(IWin32Window owner)
		{
			Owner = owner;
			LicenceManager = new LicenceManager();
		}

		/// <summary>Always false: the stand-in never starts a licence.</summary>
		public static bool Running
		{
			get { return false; }
		}

		public LicenceManager LicenceManager { get; private set; }

		public IWin32Window Owner { get; set; }

		public void Dispose()
		{
			Owner = null;
		}
	}
}
