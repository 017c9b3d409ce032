// Stand-in for the maker's library LorneLix.Licence (ILicence): the licence details the program reads.
using System;

namespace LorneLix.Licence
{
	public interface ILicence
	{
		string RegisteredTo { get; }
		int LicenceId { get; }
		string LicenceName { get; }
		DateTime ExpiryDate { get; }
		string Product { get; }
		string ProgramName { get; }
		string ProgramVersion { get; }
	}
}
