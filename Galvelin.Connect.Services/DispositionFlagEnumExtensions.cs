/*
 * Converts disposition flags between text and DispositionFlagEnum in both directions, using the
 * five constants below as the text form. Parsing tries the enum member names first and then the
 * constants, so text from ToDispositionFlagAsString parses back to the same flag.
 */
namespace Galvelin.Connect.Services {
    public static class DispositionFlagEnumExtensions {

        private const string PRODUCTION = "PRODUCTION";
        private const string TEST = "TEST";
        private const string PTE_SUBMIT = "PTE_SUBMIT";
        private const string PTE_VALIDATE_ONLY = "PTE_VALIDATE_ONLY";
        private const string PTE_RESPONSE = "PTE_RESPONSE";

        public static DispositionFlagEnum ToDispositionFlag(this string s) {
            if (s == null) {
                return DispositionFlagEnum.Unspecified;
            }

            // Spaces are removed and the text is upper-cased before both steps. For example, "pte
            // submit" becomes PTESUBMIT for the name parse, and "pte_submit" becomes PTE_SUBMIT
            // for the switch.
            s = s.Replace(" ", "").ToUpper();

            DispositionFlagEnum dispositionFlag;
            // IsDefined rejects numeric text that TryParse accepts but that names no member. Such
            // input falls to the switch and ends as Unspecified.
            if (DispositionFlagEnum.TryParse(s, true, out dispositionFlag) && DispositionFlagEnum.IsDefined(typeof(DispositionFlagEnum), dispositionFlag)) {
                return dispositionFlag;
            }

            switch (s) {
                case PRODUCTION:
                    return DispositionFlagEnum.Production;
                case TEST:
                    return DispositionFlagEnum.Test;
                case PTE_SUBMIT:
                    return DispositionFlagEnum.PteSubmit;
                case PTE_VALIDATE_ONLY:
                    return DispositionFlagEnum.PteValidateOnly;
                case PTE_RESPONSE:
                    return DispositionFlagEnum.PteResponse;
                default:
                    return DispositionFlagEnum.Unspecified;
            }
        }

        public static string ToDispositionFlagAsString(this DispositionFlagEnum dispositionFlag) {
            switch (dispositionFlag) {
                case DispositionFlagEnum.Production:
                    return PRODUCTION;
                case DispositionFlagEnum.Test:
                    return TEST;
                case DispositionFlagEnum.PteSubmit:
                    return PTE_SUBMIT;
                case DispositionFlagEnum.PteValidateOnly:
                    return PTE_VALIDATE_ONLY;
                case DispositionFlagEnum.PteResponse:
                    return PTE_RESPONSE;
                // Unspecified and any value without a case give null.
                default:
                    return null;
            }
        }
    }
}
