namespace Galvelin.Common.Licensing.Services.Contracts
{
    /// <summary>
    /// Raised by ILicenseManager at midnight, on a thread-pool thread.
    /// </summary>
    public delegate void MidnightValidateEventHandler();
}
