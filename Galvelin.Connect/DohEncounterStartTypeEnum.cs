namespace Galvelin.Connect
{
    /// <summary>
    /// Encounter start type; the values are the codes written into the XML StartType element.
    /// </summary>
    public enum DohEncounterStartTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        Unknown = Unspecified,
        Elective = 1,
        Emergency = 2,
        TransferAdmissionFromAcuteCare = 3,
        LiveBirth = 4,
        StillBirth = 5,
        DeadOnArrival = 6,
        ContinuingEncounter = 7,
        TransferAdmissionFromNonAcuteCare = 8
    }
}
