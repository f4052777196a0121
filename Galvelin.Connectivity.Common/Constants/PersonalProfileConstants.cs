/*
 * Fixed upper-case error texts kept as static readonly strings, so each is a field read at run
 * time rather than a constant copied into the code that uses it.
 */
namespace Galvelin.Connectivity.Common.Constants
{
    public static class PersonalProfileConstants
    {
        public static readonly string ERROR_INVALID_PASSPORT_NUMBER = "INVALID PASSPORT NUMBER";
        public static readonly string ERROR_NO_DATA_FOUND           = "NO DATA FOUND";
        public static readonly string ERROR_USER_AUTHENTICATION_FAILED = "USERNAME AUTHENTICATION FAILED";
        public static readonly string ERROR_INVALID_DATE_OF_BIRTH = "INVALID DATE OF BIRTH";
        public static readonly string ERROR_LIMIT_OF_REQUESTS = "EXCEED PERMITTED NUMBER OF HITS ON THE SAME SECOND";

        /// <summary>
        /// A second invalid-passport text, worded as an XML schema message about a nil
        /// PASSPORTNUMBER element.
        /// </summary>
        public static readonly string ERROR_INVALID_PASSPORT_NUMBER_2 = "NIL' MUST NOT APPEAR ON ELEMENT 'PASSPORTNUMBER', BECAUSE THE {NILLABLE} PROPERTY OF 'PASSPORTNUMBER' IS FALSE.";
    }
}
