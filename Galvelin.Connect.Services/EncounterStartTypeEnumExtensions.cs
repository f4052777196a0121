namespace Galvelin.Connect.Services {
    /// <summary>
    /// Maps encounter start types to text and back. Spaces and hyphens are removed and case is ignored when
    /// parsing.
    /// </summary>
    public static class EncounterStartTypeEnumExtensions {
        public static DohEncounterStartTypeEnum ToDohEncounterStartType(this string s) {
            if (s == null) {
                return DohEncounterStartTypeEnum.Unspecified;
            }

            // Hyphens must go as well as spaces. This lets "Transfer Admission From Non-Acute
            // Care" reach TransferAdmissionFromNonAcuteCare, while "Still Birth" becomes
            // StillBirth.
            s = s.Replace(" ", "").Replace("-", "");

            DohEncounterStartTypeEnum startType;
            if (!DohEncounterStartTypeEnum.TryParse(s, true, out startType)) {
                return DohEncounterStartTypeEnum.Unspecified;
            }

            // TryParse accepts numeric text, so IsDefined turns a number that matches no member
            // into Unspecified.
            return !DohEncounterStartTypeEnum.IsDefined(typeof(DohEncounterStartTypeEnum), startType) ? DohEncounterStartTypeEnum.Unspecified : startType;
        }

        public static string ToDohEncounterStartTypeAsString(this DohEncounterStartTypeEnum startType) {
            switch (startType) {
                case DohEncounterStartTypeEnum.Unspecified:
                    // "Unspecified Encounter Start Type" collapses to
                    // UnspecifiedEncounterStartType, which names no member. It therefore parses
                    // back to Unspecified through the failure branch.
                    return "Unspecified Encounter Start Type";
                case DohEncounterStartTypeEnum.Elective:
                    return "Elective";
                case DohEncounterStartTypeEnum.Emergency:
                    return "Emergency";
                case DohEncounterStartTypeEnum.TransferAdmissionFromAcuteCare:
                    return "Transfer Admission From Acute Care";
                case DohEncounterStartTypeEnum.LiveBirth:
                    return "Live Birth";
                case DohEncounterStartTypeEnum.StillBirth:
                    return "Still Birth";
                case DohEncounterStartTypeEnum.DeadOnArrival:
                    return "Dead On Arrival";
                case DohEncounterStartTypeEnum.ContinuingEncounter:
                    return "Continuing Encounter";
                case DohEncounterStartTypeEnum.TransferAdmissionFromNonAcuteCare:
                    return "Transfer Admission From Non-Acute Care";
                // Null comes back only for values with no case, such as an undefined number cast
                // to the enum.
                default:
                    return null;
            }
        }
    }
}
