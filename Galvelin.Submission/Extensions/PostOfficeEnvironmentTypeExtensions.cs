/*
 * Turns an organization type into the post office environment it submits to, using a switch in an
 * extension method that maps several organization types onto one environment value.
 */
using System;
using Galvelin.Connect;
using Galvelin.Submission.Enums;

namespace Galvelin.Submission.Extensions
{
    public static class PostOfficeEnvironmentTypeExtensions
    {
        /// <summary>
        /// DOH and DOH PRIROTIA share the Doh environment, and Ksa maps to HaadKsa. Any other
        /// organization type throws ArgumentOutOfRangeException.
        /// </summary>
        public static PostOfficeEnvironmentTypeEnum ToPostOfficeEnvironmentTypeEnum(this OrganizationType postOfficeType)
        {
            switch (postOfficeType)
            {
                case OrganizationType.Doh:
                    return PostOfficeEnvironmentTypeEnum.Doh;
                case OrganizationType.DohPrirotia:
                    return PostOfficeEnvironmentTypeEnum.Doh;
                case OrganizationType.Obtatia:
                    return PostOfficeEnvironmentTypeEnum.Obtatia;
                case OrganizationType.Ksa:
                    return PostOfficeEnvironmentTypeEnum.HaadKsa;
                default:
                    // Any other value fails here with the offending value in the exception, rather
                    // than falling back to a default environment.
                    throw new ArgumentOutOfRangeException(nameof(postOfficeType), postOfficeType, null);
            }
        }
    }
}
