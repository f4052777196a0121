using System.Collections.Generic;
using Galvelin.Common.Licensing.Entities;

namespace Galvelin.Common.Licensing
{
    /// <summary>
    /// Outcome of a licence validation, local or from the licensing server (sent there as JSON).
    /// </summary>
    public class ValidationResult
    {
        public bool IsValid { get; set; }
        public bool IsTrial { get; set; }
        public bool IsExpired { get; set; }
        public bool IsKeyRevoked { get; set; }
        public bool IsKeyTempered { get; set; }
        public bool IsWrongVersion { get; set; }
        public bool IsTrustedCustomer { get; set; }
        public string Message { get; set; }
        public string NewLicenseKey { get; set; }
        public int RemainingDays { get; set; }
        public IList<string> OrganizationLicenses { get; set; }
        public IList<Feature> Features { get; set; }
    }
}
