/*
 * Converts between ContractPolicyHolderEnum and display text. ToContractPolicyHolder first
 * compares the input with the two private-company descriptions, then strips spaces and parses
 * member names case-insensitively. ToContractPolicyHolderAsString returns the same description
 * constants, so every description it produces parses back to its member.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class ContractPolicyHolderEnumExtensions
    {
        #region Private Members
        private const string GOVERNMENT_DESCRIPTION                               = "Government";
        private const string GOVERNMENT_RELATED_SERVICES_DESCRIPTION              = "Government related services";
        private const string OTHER_DESCRIPTION                                    = "Other";
        private const string PRIVATE_COMPANY_WITH_LT_1000_EMPLOYEES_DESCRIPTION   = "Private companies < 1000 employees";
        /// <summary>
        /// The description contains the non-ASCII character ≥, so input written as "&gt;=" does not
        /// match it and gives None.
        /// </summary>
        private const string PRIVATE_COMPANY_WITH_1000_OR_MORE_EMPLOYEES_DESCRIPTION = "Private companies ≥ 1000 employees";
        #endregion

        #region Public Members
        /// <summary>
        /// Spaces are removed before parsing, so "Government related services" maps to
        /// GovernmentRelatedServices. The private-company descriptions do not match their member
        /// names once spaces are gone, so those strings are matched against the descriptions first.
        /// Null and undefined values give None.
        /// </summary>
        public static ContractPolicyHolderEnum ToContractPolicyHolder(this string s)
        {
            if (s == null)
            {
                return ContractPolicyHolderEnum.None;
            }

            // These checks must run before spaces are removed. Without spaces, "Private companies
            // < 1000 employees" becomes "Privatecompanies<1000employees", which is not a member
            // name, so TryParse would fail. The comparison ignores case but not surrounding
            // whitespace.
            if (string.Equals(s, PRIVATE_COMPANY_WITH_LT_1000_EMPLOYEES_DESCRIPTION, StringComparison.OrdinalIgnoreCase))
            {
                return ContractPolicyHolderEnum.PrivateCompanyWithLess1000Employees;
            }

            if (string.Equals(s, PRIVATE_COMPANY_WITH_1000_OR_MORE_EMPLOYEES_DESCRIPTION, StringComparison.OrdinalIgnoreCase))
            {
                return ContractPolicyHolderEnum.PrivateCompanyWithMore1000Employees;
            }

            s = s.Replace(" ", "");

            ContractPolicyHolderEnum result;
            // Example: "government related services" becomes "governmentrelatedservices", which
            // parses to GovernmentRelatedServices when case is ignored.
            if (!Enum.TryParse(s, true, out result))
            {
                return ContractPolicyHolderEnum.None;
            }

            // Numeric text passes TryParse with any value; IsDefined maps values that have no
            // member to None.
            if (!Enum.IsDefined(typeof (ContractPolicyHolderEnum), result))
            {
                return ContractPolicyHolderEnum.None;
            }

            return result;
        }

        public static string ToContractPolicyHolderAsString(this ContractPolicyHolderEnum contractPolicyHolder)
        {
            switch (contractPolicyHolder)
            {
                case ContractPolicyHolderEnum.Government:
                    return GOVERNMENT_DESCRIPTION;
                case ContractPolicyHolderEnum.GovernmentRelatedServices:
                    return GOVERNMENT_RELATED_SERVICES_DESCRIPTION;
                case ContractPolicyHolderEnum.Other:
                    return OTHER_DESCRIPTION;
                case ContractPolicyHolderEnum.PrivateCompanyWithLess1000Employees:
                    return PRIVATE_COMPANY_WITH_LT_1000_EMPLOYEES_DESCRIPTION;
                case ContractPolicyHolderEnum.PrivateCompanyWithMore1000Employees:
                    return PRIVATE_COMPANY_WITH_1000_OR_MORE_EMPLOYEES_DESCRIPTION;
            }
            // None and any other value give null.
            return null;
        }
        #endregion
    }
}
