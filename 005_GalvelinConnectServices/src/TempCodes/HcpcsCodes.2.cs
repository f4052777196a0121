namespace Galvelin.Connect.Services.TempCodes
{
    public partial class HcpcsCodes : BaseCodes
    {
        /// <summary>
        /// Body adds no setup; BaseCodes' parameterless constructor runs first.
        /// </summary>
        public HcpcsCodes()
        {

        }
    }
}
