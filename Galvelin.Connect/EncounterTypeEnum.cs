namespace Galvelin.Connect
{
    /// <summary>
    /// Encounter type; the values are the codes written into and read from the XML Type element.
    /// </summary>
    public enum EncounterTypeEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        Unknown = Unspecified,
        NoBedNoER = 1,
        NoBedER = 2,
        InpatientBedNoER = 3,
        InpatientBedER = 4,
        DaycaseBedNoER = 5,
        DaycaseBedER = 6,
        NationalsScreening = 7,
        NewVisaScreening = 8,
        RenewalVisaScreening = 9,
        Home = 12,
        AssistedLivingFacility = 13,
        MobileUnit = 15,
        AmbulanceLand = 41,
        AmbulanceAirOrWater = 42
    }
}
