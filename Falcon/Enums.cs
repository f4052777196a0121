namespace Falcon
{
    // The members of these record enums travel as numbers inside the protobuf values the Falcon
    // web service sends; no member is named anywhere in the program.

    /// <summary>
    /// Clinician type of a ClinicianLicense.
    /// </summary>
    public enum ClinicianTypeEnum
    {
    }

    /// <summary>
    /// Facility type of a FacilityCode.
    /// </summary>
    public enum FacilityTypeEnum
    {
    }

    /// <summary>
    /// Activity of an ObservationCode.
    /// </summary>
    public enum ObservationActivityEnum
    {
    }

    /// <summary>
    /// Group of an ObservationCode.
    /// </summary>
    public enum ObservationGroupEnum
    {
    }

    /// <summary>
    /// Status of a TradeDrugCode.
    /// </summary>
    public enum CodeStatusEnum
    {
    }

    /// <summary>
    /// Kind of change recorded for a code; stored as a byte.
    /// </summary>
    public enum ModificationFlagEnum : byte
    {
        Added = 1,
        Changed = 2,
        Removed = 3
    }
}
