/*
 * Environment checks: a URL is predefined for every type except custom test environments, and a
 * type is known only if it is a named enum member.
 */
using System;
using Galvelin.Connect;
using Galvelin.Connect.Entities;

namespace Galvelin.Connectivity.Common.Extensions
{
    // Extensions
    public static class PostOfficeEnvironmentTypeEnumExtensions
    {
        public static bool HasPredefinedUrl(this PostOfficeEnvironmentTypeEnum postOfficeType) 
            => !PostOfficeEnvironment.IsCustomTestEnvironment(postOfficeType);

        public static bool IsKnownPostOfficeType(this PostOfficeEnvironmentTypeEnum postOfficeType)
            => Enum.IsDefined(typeof(PostOfficeEnvironmentTypeEnum), postOfficeType);
    }
}
