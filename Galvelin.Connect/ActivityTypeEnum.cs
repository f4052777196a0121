namespace Galvelin.Connect
{
    /// <summary>
    /// Activity type; the values are the codes written into and read from the XML Type element.
    /// </summary>
    public enum ActivityTypeEnum
    {
        None = 0,
        Undefined = None,
        CPT = 3,
        HCPCS = 4,
        Procedure = HCPCS,
        TradeDrug = 5,
        Drug = TradeDrug,
        DrugCode = TradeDrug,
        Medication = TradeDrug,
        Dental = 6,
        Service = 8,
        DRG = 9,
        GenericDrug = 10
    }
}
