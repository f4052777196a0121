/*
 * Shared string constants: a text marker for null values, the separator placed between a code and
 * its description, an XML error message and an observation code.
 */
namespace Galvelin.Connect.Services
{
    public class Constants
    {
        #region Public Members
        public const string NULL_VALUE                                       = "NULL";
        public const string CODE_SEPARATOR_FOR_PRESENTATIONS                 = " - ";
        public const string ERROR_MSG_XML_DOCUMENT_HAS_NO_ROOT               = "Xml does not contain root note.";
        public const string DRUG_PATIENT_SHARE_OBSERVATION_CODE              = "DRUGPATIENTSHARE";
        #endregion
    }
}
