namespace Galvelin.Connect.Services.Repositories.Xml
{
    /// <summary>
    /// Provides constant strings for XML nodes specific to the DOH provider
    /// </summary>
    public class DohEncounterXmlNodes : EncounterXmlNodes
    {
        #region Constructor

        #endregion

        #region Properties
		
        /// <summary>
        /// Encounter-level eligibility identifier payer
        /// </summary>
        public const string NODE_ELIGIBILITY_ID_PAYER = "EligibilityIDPayer";

        #endregion

    }
}
