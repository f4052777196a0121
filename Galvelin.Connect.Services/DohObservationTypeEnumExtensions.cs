/*
 * Converts observation types between DohObservationTypeEnum and display text. Parsing ignores case
 * and spaces, so each display string maps back to its member.
 */
namespace Galvelin.Connect.Services {
    public static class DohObservationTypeEnumExtensions {
        public static DohObservationTypeEnum ToDohObservationType(this string s) {
            if (s == null) {
                return DohObservationTypeEnum.Unspecified;
            }
            // Only spaces are stripped. "SNOMED CT" becomes SNOMEDCT and "HL7v3 Native" becomes
            // HL7v3Native, which then match SnomedCT and HL7v3Native without regard to case.
            s = s.Replace(" ", "");
            DohObservationTypeEnum observationType;
            if (!DohObservationTypeEnum.TryParse(s, true, out observationType)) {
                return DohObservationTypeEnum.Unspecified;
            }
            // Null, unparseable text and numbers that name no member all give Unspecified.
            return !DohObservationTypeEnum.IsDefined(typeof(DohObservationTypeEnum), observationType) ? DohObservationTypeEnum.Unspecified : observationType;
        }

        public static string ToDohObservationTypeAsString(this DohObservationTypeEnum observationType) {
            switch (observationType) {
                case DohObservationTypeEnum.CPT:
                    return "CPT";
                case DohObservationTypeEnum.HL7v3Native:
                    return "HL7v3 Native";
                case DohObservationTypeEnum.Loinc:
                    return "LOINC";
                case DohObservationTypeEnum.SnomedCT:
                    return "SNOMED CT";
                case DohObservationTypeEnum.Text:
                    return "Text";
                case DohObservationTypeEnum.File:
                    return "File";
                case DohObservationTypeEnum.UniversalDental:
                    return "Universal Dental";
                case DohObservationTypeEnum.Flags:
                    return "Flags";
                case DohObservationTypeEnum.Internal:
                    return "Internal";
                // Unspecified has no display text and gives null.
                default:
                    return null;
            }
        }
    }
}
