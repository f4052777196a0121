/*
 * Sorts post office environment enum values into families such as HAAD, KSA, Shafafiya, custom
 * test and OBTATIA, and maps each value's string form back to the enum. The family checks combine
 * fixed enum members with the SupportedPostOfficeEnvironments ByDoh and ByKsa collections.
 * IsObtatiaEnvironment is the complement of the HAAD and KSA checks, so it follows any change to
 * those two methods.
 */
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Constants;
using System;
using System.Collections.Generic;

namespace Galvelin.Submission.UI.PostOfficeLogins {
    public static class PostOfficeEnvironment {

        /// <summary>
        /// The label follows the application-wide KSA setting, not any particular environment
        /// value.
        /// </summary>
        public static string ServerName =>
            GlobalSettings.IsKsaVersion ? "ABM Server" : "Post Office";

        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, built on that thread's first read;
        /// the lazy null check is needed because a field initializer would run on only one thread.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, PostOfficeEnvironmentTypeEnum> _allEnvironmentTypes;
        public static Dictionary<string, PostOfficeEnvironmentTypeEnum> AllEnvironmentTypes {
            get {
                if (_allEnvironmentTypes == null) {
                    _allEnvironmentTypes = new Dictionary<string, PostOfficeEnvironmentTypeEnum>();
                    var allTypes = Enum.GetValues(typeof(PostOfficeEnvironmentTypeEnum));
                    foreach (var type in allTypes) {
                        var pTypez = (PostOfficeEnvironmentTypeEnum)type;
                        // Keys come from ToPostOfficeEnvironmentTypeAsString; if two enum values
                        // produced the same string, Add would throw ArgumentException on first
                        // access.
                        _allEnvironmentTypes.Add(pTypez.ToPostOfficeEnvironmentTypeAsString(), pTypez);
                    }
                }

                return _allEnvironmentTypes;
            }
        }

        /// <summary>
        /// Only the three Custom variants count; the non-custom support environments return false.
        /// </summary>
        public static bool IsCustomTestEnvironment(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType) {
            if(postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom
               || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupportCustom
               || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupportCustom) {
                return true;
            }

            return false;
        }

        public static bool IsHaadEnvironment(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType) {
            if (postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadDhpo
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadHbip
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupport
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadSupportCustom
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadPreProduction
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Shafafiya
                || SupportedPostOfficeEnvironments.ByDoh.Contains(postOfficeEnvironmentType)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike IsHaadEnvironment, this leaves out HaadSupport, HaadSupportCustom and the ByDoh
        /// collection, so every Shafafiya environment is also HAAD but not the reverse.
        /// </summary>
        public static bool IsShafafiyaEnvironment(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType) {
            if (postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadDhpo
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadHbip
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.HaadPreProduction
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.Shafafiya) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// OBTATIA is whatever is neither HAAD nor KSA. A new enum value counts as OBTATIA unless it is
        /// added to one of those lists.
        /// </summary>
        public static bool IsObtatiaEnvironment(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType) {
            // Example: KsaSupport matches IsKsaEnvironment, so this returns false; a value in
            // neither explicit list nor the ByDoh or ByKsa collections returns true.
            if (!IsHaadEnvironment(postOfficeEnvironmentType) && !IsKsaEnvironment(postOfficeEnvironmentType))
                return true;
            else
                return false;
        }

        /// <summary>
        /// A value counts as KSA if it is one of the four listed members or appears in
        /// SupportedPostOfficeEnvironments.ByKsa.
        /// </summary>
        public static bool IsKsaEnvironment(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType) {
            if (postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaDhpo
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaHbip
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupport
                || postOfficeEnvironmentType == PostOfficeEnvironmentTypeEnum.KsaSupportCustom
                || SupportedPostOfficeEnvironments.ByKsa.Contains(postOfficeEnvironmentType)
            ) {
                return true;
            }

            return false;
        }
    }
}
