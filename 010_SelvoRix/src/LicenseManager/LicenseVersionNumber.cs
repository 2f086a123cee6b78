/*
 * Enumerates license versions: anything below version 7 is -1.
 */
namespace LicenseManager
{
	public enum LicenseVersionNumber
	{
		LessThan7 = -1,
		Version7 = 7
	}
}
