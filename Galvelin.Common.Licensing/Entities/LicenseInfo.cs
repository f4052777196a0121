using System;
using System.Collections.Generic;

namespace Galvelin.Common.Licensing.Entities
{
    /// <summary>
    /// The stored licence of a customer, kept as encrypted JSON by ILicenseInfoProvider.
    /// </summary>
    public class LicenseInfo
    {
        public string LicenseKey { get; set; }
        public DateTime LastServerCheck { get; set; }
        public IList<string> OrganizationLicenses { get; set; }
        public bool IsTrustedCustomer { get; set; }
    }
}
