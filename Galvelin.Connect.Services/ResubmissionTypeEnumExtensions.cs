/*
 * Converts resubmission types between ResubmissionTypeEnum and lowercase text.
 */
namespace Galvelin.Connect.Services {
    public static class ResubmissionTypeEnumExtensions {
        public static ResubmissionTypeEnum ToResubmissionType(this string s) {
            if (s == null) {
                return ResubmissionTypeEnum.Unspecified;
            }
            // With spaces removed and case ignored, "internal complaint" matches
            // InternalComplaint, so each lowercase string below parses back.
            s = s.Replace(" ", "");
            ResubmissionTypeEnum resubmissionType;
            if (!ResubmissionTypeEnum.TryParse(s, true, out resubmissionType)) {
                return ResubmissionTypeEnum.Unspecified;
            }
            // A failed parse and undefined numeric text both give Unspecified.
            return !ResubmissionTypeEnum.IsDefined(typeof(ResubmissionTypeEnum), resubmissionType) ? ResubmissionTypeEnum.Unspecified : resubmissionType;
        }

        public static string ToResubmissionTypeAsString(this ResubmissionTypeEnum resubmissionType) {
            switch (resubmissionType) {
                case ResubmissionTypeEnum.Legacy:
                    return "legacy";
                case ResubmissionTypeEnum.Correction:
                    return "correction";
                case ResubmissionTypeEnum.InternalComplaint:
                    return "internal complaint";
                // Unspecified gives null.
                default:
                    return null;
            }
        }
    }
}
