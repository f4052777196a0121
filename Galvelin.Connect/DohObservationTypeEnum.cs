namespace Galvelin.Connect
{
    /// <summary>
    /// Observation type. The XML carries the text form; the names the screens use for the same
    /// kinds (text, attached file, tooth number) are aliases.
    /// </summary>
    public enum DohObservationTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        None = Unspecified,
        CPT = 1,
        HL7v3Native = 2,
        Loinc = 3,
        SnomedCT = 4,
        Text = 5,
        TextObservation = Text,
        File = 6,
        PdfObservation = File,
        AttachmentAsBinaryDataWithBase64 = File,
        UniversalDental = 7,
        ToothNumber = UniversalDental,
        Flags = 8,
        Internal = 9
    }
}
