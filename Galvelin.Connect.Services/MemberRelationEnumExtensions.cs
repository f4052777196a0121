/*
 * Converts between MemberRelationEnum and display text. Each description constant equals its
 * member name, so output from ToMemberRelationAsString parses back through ToMemberRelation, which
 * matches names case-insensitively.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class MemberRelationEnumExtensions
    {
        #region Private Members
        private const string PRINCIPAL_DESCRIPTION = "Principal";
        private const string SPOUSE_DESCRIPTION    = "Spouse";
        private const string CHILD_DESCRIPTION     = "Child";
        private const string PARENT_DESCRIPTION    = "Parent";
        private const string OTHER_DESCRIPTION     = "Other";
        #endregion

        #region Public Members
        /// <summary>
        /// Spaces are not removed before parsing. Null, unparsable text and numbers that name no
        /// member give None; IsDefined catches the numbers because TryParse accepts any number.
        /// Example: "SPOUSE" gives Spouse.
        /// </summary>
        public static MemberRelationEnum ToMemberRelation(this string s)
        {
            if (s == null)
            {
                return MemberRelationEnum.None;
            }
            MemberRelationEnum result;
            if (!Enum.TryParse(s, true, out result))
            {
                return MemberRelationEnum.None;
            }
            if (!Enum.IsDefined(typeof(MemberRelationEnum), result))
            {
                return MemberRelationEnum.None;
            }
            return result;
        }

        public static string ToMemberRelationAsString(this MemberRelationEnum memberRelation)
        {
            switch (memberRelation)
            {
                case MemberRelationEnum.Principal:
                    return PRINCIPAL_DESCRIPTION;
                case MemberRelationEnum.Spouse:
                    return SPOUSE_DESCRIPTION;
                case MemberRelationEnum.Child:
                    return CHILD_DESCRIPTION;
                case MemberRelationEnum.Parent:
                    return PARENT_DESCRIPTION;
                case MemberRelationEnum.Other:
                    return OTHER_DESCRIPTION;
            }
            // None and other values give null.
            return null;
        }
        #endregion
    }
}
