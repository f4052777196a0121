using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// The code is the Description letter, not the integer 1 to 10. It uses the same pairs as
    /// PatientPrimaryEligibiltyEnum.
    /// </summary>
    public enum ProviderTypeEnum
    {
        None = 0,
        [Description("D")]
        ModFacility = 1,
        [Description("E")]
        MoeFacility = 2,
        [Description("H")]
        MohFacility = 3,
        [Description("I")]
        MoiFacility = 4,
        [Description("N")]
        MonFacility = 5,
        [Description("P")]
        PublicFacility = 6,
        [Description("X")]
        OtherFacility = 7,
        [Description("C")]
        CharityFacility = 8,
        [Description("V")]
        PrivateFacility = 9,
        [Description("Y")]
        OtherNonGovernmentFacility = 10,
    }
}
