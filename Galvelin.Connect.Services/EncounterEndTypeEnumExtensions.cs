/*
 * Each display string from ToEncounterEndTypeAsString parses back through ToEncounterEndType to
 * its own member.
 */
namespace Galvelin.Connect.Services {
    /// <summary>
    /// Maps encounter end types to text and back, with the same null, space and case handling as
    /// encounter types; hyphens are removed too when parsing.
    /// </summary>
    public static class EncounterEndTypeEnumExtensions {
        public static EncounterEndTypeEnum ToEncounterEndType(this string s) {
            if (s == null) {
                return EncounterEndTypeEnum.Unspecified;
            }
            // Stripping hyphens is what lets "Discharge Transfer To Non-Acute Care" become
            // DischargeTransferToNonAcuteCare.
            s = s.Replace(" ", "").Replace("-", "");
            EncounterEndTypeEnum encounterEndType;
            if (!EncounterEndTypeEnum.TryParse(s, true, out encounterEndType)) {
                return EncounterEndTypeEnum.Unspecified;
            }
            // A number that TryParse accepts but that names no member becomes Unspecified.
            return !EncounterEndTypeEnum.IsDefined(typeof(EncounterEndTypeEnum), encounterEndType) ? EncounterEndTypeEnum.Unspecified : encounterEndType;
        }

        public static string ToEncounterEndTypeAsString(this EncounterEndTypeEnum endType) {
            switch (endType) {
                // Here Unspecified has text. "Unspecified Encounter End Type" collapses to a
                // string that names no member, so it maps back to Unspecified through the failed
                // parse.
                case EncounterEndTypeEnum.Unspecified:
                    return "Unspecified Encounter End Type";
                case EncounterEndTypeEnum.DischargedWithApproval:
                    return "Discharged With Approval";
                case EncounterEndTypeEnum.DischargedAgainstAdvice:
                    return "Discharged Against Advice";
                case EncounterEndTypeEnum.DischargedAbsentWithoutLeave:
                    return "Discharged Absent Without Leave";
                case EncounterEndTypeEnum.DischargeTransferToAcuteCare:
                    return "Discharge Transfer To Acute Care";
                case EncounterEndTypeEnum.Deceased:
                    return "Deceased";
                case EncounterEndTypeEnum.NotDischarged:
                    return "Not Discharged";
                case EncounterEndTypeEnum.DischargeTransferToNonAcuteCare:
                    return "Discharge Transfer To Non-Acute Care";
                // Only values outside the listed members give null.
                default:
                    return null;
            }
        }
    }
}
