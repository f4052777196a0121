namespace Galvelin.Connect
{
    /// <summary>
    /// Encounter end type; the values are the codes written into the XML EndType element.
    /// </summary>
    public enum EncounterEndTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        Unknown = Unspecified,
        DischargedWithApproval = 1,
        DischargedAgainstAdvice = 2,
        DischargedAbsentWithoutLeave = 3,
        DischargeTransferToAcuteCare = 4,
        Deceased = 5,
        NotDischarged = 6,
        DischargeTransferToNonAcuteCare = 7
    }
}
