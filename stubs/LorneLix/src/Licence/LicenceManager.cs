// Stand-in for the maker's library LorneLix.Licence (LicenceManager). There is no licence server here:
// no licence is ever obtained, so Licence stays null.
namespace LorneLix.Licence
{
	public class LicenceManager
	{
		/// <summary>App setting "LicenceServiceUrl" (empty when not set).</summary>
		public static string LicenceServiceUrl
		{
			get { return System.Configuration.ConfigurationManager.AppSettings["LicenceServiceUrl"] ?? string.Empty; }
		}

		/// <summary>Always null: the stand-in never obtains a licence.</summary>
		public ILicence Licence
		{
			get { return null; }
		}
	}
}
