/*
 * A System.ComponentModel.License whose type, expiry date and user name are set once by the
 * constructor and exposed through read-only properties.
 */
using System;
using System.ComponentModel;
using VelsaTra.Common.Types;

namespace VelsaTra.Common.Licenses
{
    public class VelsaTraFile : License
    {
        private readonly DateTime licenseExpiryDate;
        private readonly VelsaTraType licenseType;
        private readonly string licenseUserName;

        public VelsaTraFile(VelsaTraType licenseType, DateTime licenseExpiryDate,
            string licenseUserName)
        {
            this.licenseType = licenseType;
            this.licenseExpiryDate = licenseExpiryDate;
            this.licenseUserName = licenseUserName;
        }

        /// <summary>
        /// There are no resources to release, so disposing does nothing.
        /// </summary>
        public override void Dispose()
        {

        }

        /// <summary>
        /// The key is always empty; the license data lives in the custom properties below.
        /// </summary>
        public override String LicenseKey => string.Empty;

        #region Custom members

        public DateTime LicenseExpiryDate => licenseExpiryDate;

        public VelsaTraType LicenseType => licenseType;

        public string LicenseUserName => licenseUserName;

        #endregion
    }
}
