/*
 * Encodes provider type as a letter in each member's Description, and the integers only order the
 * members. Each value has two names that share its integer and letter, for example PublicFacility
 * and Pharmacy at 6 with "P".
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// The code is the Description letter, not the integer 1 to 10. It uses the same pairs as
    /// PatientPrimaryEligibiltyEnum.
    /// </summary>
    public enum ProviderTypeEnum
    {
        /// <summary>
        /// Only NotKnown aliases None here, with no NotSet, and 0 carries no Description letter.
        /// </summary>
        None = 0,
        NotKnown = None,
        [Description("D")]
        ModFacility = 1,
        [Description("D")]
        Domestic = ModFacility,
        [Description("E")]
        MoeFacility = 2,
        [Description("E")]
        Emergency = MoeFacility,
        [Description("H")]
        MohFacility = 3,
        [Description("H")]
        HomeCare = MohFacility,
        [Description("I")]
        MoiFacility = 4,
        [Description("I")]
        InternationalReferral = MoiFacility,
        [Description("N")]
        MonFacility = 5,
        [Description("N")]
        Nadec = MonFacility,
        [Description("P")]
        PublicFacility = 6,
        [Description("P")]
        Pharmacy = PublicFacility,
        [Description("X")]
        OtherFacility = 7,
        [Description("X")]
        Telemedicine = OtherFacility,
        [Description("C")]
        CharityFacility = 8,
        [Description("C")]
        Telephone = CharityFacility,
        [Description("V")]
        PrivateFacility = 9,
        [Description("V")]
        Virtual = PrivateFacility,
        /// <summary>
        /// Y at 10 is the last code. The letters are not in alphabetical order (C is 8, D is 1), so
        /// order by value, not by letter.
        /// </summary>
        [Description("Y")]
        OtherNonGovernmentFacility = 10,
        [Description("Y")]
        MobileUnit = OtherNonGovernmentFacility,
    }
}
