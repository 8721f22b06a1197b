// Stand-in for the outside ControlLicensing library (not to be had): a licence
// provider that always refuses. No key, no setting passes it.
using System;
using System.ComponentModel;

namespace ControlLicensing
{
	/// <summary>
	/// Licence provider that never grants a licence.
	/// </summary>
	public class EncryptedLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if(allowExceptions)
				throw new LicenseException(type, instance, "No valid licence for " + type.FullName + ".");
			return null;
		}//end function
	}//end class
}//end namespace
