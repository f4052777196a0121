namespace Falcon.Shafafiya
{
    /// <summary>
    /// Activity types of ToActivityCode: the code set an activity code is looked up in; Other looks
    /// in every one.
    /// </summary>
    public enum ActivityType
    {
        Other = 0,
        Cpt = 3,
        Hcpcs = 4,
        DohTradeDrug = 5,
        Cdt = 6,
        Service = 8,
        DrgCode = 9,
        DohGenericDrug = 10
    }
}
