/*
 * Converts between DohAuthorizationTypeEnum and text. Parsing removes spaces and matches member
 * names case-insensitively, so the display text "Status Inquiry" parses back to StatusInquiry.
 * Text that fails to parse or names no defined member gives None.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class AuthorizationTypeEnumExtensions
    {
        public static DohAuthorizationTypeEnum ToAuthorizationType(this string s)
        {
            if (s == null)
            {
                return DohAuthorizationTypeEnum.None;
            }
            s = s.Replace(" ", "");
            DohAuthorizationTypeEnum result;
            if (!Enum.TryParse(s, true, out result))
            {
                return DohAuthorizationTypeEnum.None;
            }
            // Numeric text such as "99" passes TryParse but names no member, so it is turned into
            // None here.
            if (!Enum.IsDefined(typeof(DohAuthorizationTypeEnum), result))
            {
                return DohAuthorizationTypeEnum.None;
            }
            return result;
        }

        public static string ToAuthorizationTypeAsString(this DohAuthorizationTypeEnum authorizationType)
        {
            switch (authorizationType)
            {
                case DohAuthorizationTypeEnum.Eligibility:
                    return "Eligibility";
                case DohAuthorizationTypeEnum.Authorization:
                    return "Authorization";
                case DohAuthorizationTypeEnum.Cancellation:
                    return "Cancellation";
                case DohAuthorizationTypeEnum.Extension:
                    return "Extension";
                case DohAuthorizationTypeEnum.StatusInquiry:
                    return "Status Inquiry";
                // The text for ePrescription is "Prescription", which is not the member name.
                case DohAuthorizationTypeEnum.ePrescription:
                    return "Prescription";
            }
            // None and any unlisted value give null.
            return null;
        }
    }
}
