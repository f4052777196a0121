namespace Galvelin.Connect.Services {
    public static class DohDiagnosisTypeEnumExtensions {
        public static DohDiagnosisTypeEnum ToDohDiagnosisType(this string s) {
            if (s == null) {
                return DohDiagnosisTypeEnum.Unspecified;
            }
            // Removing spaces lets "Reason For Visit" parse as ReasonForVisit, and TryParse
            // ignores case.
            s = s.Replace(" ", "");
            DohDiagnosisTypeEnum diagnosisType;
            if (!DohDiagnosisTypeEnum.TryParse(s, true, out diagnosisType)) {
                return DohDiagnosisTypeEnum.Unspecified;
            }
            // A failed parse, or numeric text that names no member, gives Unspecified.
            return !DohDiagnosisTypeEnum.IsDefined(typeof(DohDiagnosisTypeEnum), diagnosisType) ? DohDiagnosisTypeEnum.Unspecified : diagnosisType;
        }

        public static string ToDohDiagnosisTypeAsString(this DohDiagnosisTypeEnum diagnosisType) {
            switch (diagnosisType) {
                case DohDiagnosisTypeEnum.Principal:
                    return "Principal";
                case DohDiagnosisTypeEnum.Secondary:
                    return "Secondary";
                case DohDiagnosisTypeEnum.Admitting:
                    return "Admitting";
                case DohDiagnosisTypeEnum.ReasonForVisit:
                    return "ReasonForVisit";
                // Unspecified gives null.
                default:
                    return null;
            }
        }
    }
}
