namespace Galvelin.Connect.Dto
{
    public enum BreastfeedingStatusEnum
    {
        /// <summary>
        /// The only named value and the default; any int can still be cast.
        /// </summary>
        Unknown = 0
    }
}
