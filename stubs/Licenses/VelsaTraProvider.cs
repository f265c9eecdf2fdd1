// Host stand-in for the licence provider (VelsaTra.Licenses.VelsaTraProvider<T>). No key can be
// verified here, so it refuses every licence and every key: GetLicense gives none (so
// LicenseManager.Validate throws LicenseException) and SetAssemblyLicense throws. No key is made.
namespace VelsaTra.Licenses
{
    using System;
    using System.ComponentModel;
    using VelsaTra.Common.Interfaces;

    public class VelsaTraProvider<T> : LicenseProvider where T : IVelsaTradControl
    {
        public VelsaTraProvider()
        {
        }

        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }

        public static void SetAssemblyLicense(T control, string license)
        {
            throw new LicenseException(typeof(T), control, "The licence key was refused.");
        }
    }
}
