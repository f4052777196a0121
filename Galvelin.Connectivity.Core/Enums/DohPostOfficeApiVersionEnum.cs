namespace Galvelin.Connectivity.Core.Enums
{
    /// <summary>
    /// Versions of the DOH post office web service API.
    /// </summary>
    public enum DohPostOfficeApiVersionEnum
    {
        V2,
        V3
    }
}
