// Stand-in for the product's licence validator, which this repository does not hold.
// It always refuses: IsLicensed() is false, and no key, setting or date changes that.

namespace Ixtador.Framework.Security
{
	/// <summary>
	/// Licence validator stand-in that never finds the library licensed.
	/// </summary>
	internal class LicenseValidator
	{
		internal bool IsLicensed()
		{
			return false;
		}
	}
}
