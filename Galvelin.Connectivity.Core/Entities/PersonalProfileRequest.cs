using System;

namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Personal Profile request model.
    /// </summary>
    public class PersonalProfileRequest
    {
        /// <summary>
        /// Shafafiya Unified Number.
        /// </summary>
        public long? UnifiedNumber { get; set; }
        /// <summary>
        /// Emirates ID Number.
        /// </summary>
        public string IdentityCardNumber { get; set; }
        /// <summary>
        /// Patient Date of Birth.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// Passport Number.
        /// </summary>
        public string PassportNumber { get; set; }
    }
}
