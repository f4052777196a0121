/*
 * Maps text to and from the diagnosis-type enum: parsing ignores spaces and letter case and falls
 * back to Empty, while formatting returns names only for Principal, Secondary and Admitting.
 */
using System;
using Galvelin.Connect.Obtatia;

namespace Galvelin.Connect.Services.Obtatia.Extensions
{

    public static class ObtatiaDiagnosisTypeEnumExtensions
    {

        public static ObtatiaDiagnosisTypeEnum ToObtatiaDiagnosisType(this string s)
        {

            if (s == null)
            {
                return ObtatiaDiagnosisTypeEnum.Empty;
            }

            // Removing spaces lets input written with gaps between words still match a member name
            // written without them.
            s = s.Replace(" ", "");

            ObtatiaDiagnosisTypeEnum type;

            if (!Enum.TryParse(s, true, out type))
            {
                return ObtatiaDiagnosisTypeEnum.Empty;
            }

            // Enum.TryParse also succeeds on numeric strings whose value names no member, so this
            // check turns those results into Empty.
            if (!Enum.IsDefined(typeof(ObtatiaDiagnosisTypeEnum), type))
            {
                return ObtatiaDiagnosisTypeEnum.Empty;
            }

            return type;
        }

        public static string ToObtatiaDiagnosisTypeAsString(this ObtatiaDiagnosisTypeEnum diagnosisType)
        {

            switch (diagnosisType)
            {
                case ObtatiaDiagnosisTypeEnum.Principal:
                    return "Principal";

                case ObtatiaDiagnosisTypeEnum.Secondary:
                    return "Secondary";

                case ObtatiaDiagnosisTypeEnum.Admitting:
                    return "Admitting";

                default:
                    // Empty and any unlisted member give null.
                    return null;
            }
        }

    }

}
