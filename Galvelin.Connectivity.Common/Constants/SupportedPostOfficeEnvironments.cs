/*
 * Groups post-office environment values into three sets for membership checks. Each property is
 * expression-bodied, so every read builds a fresh HashSet, and a caller that adds or removes items
 * changes only its own copy.
 */
using System.Collections.Generic;
using Galvelin.Connect;

namespace Galvelin.Connectivity.Common.Constants
{
    public static class SupportedPostOfficeEnvironments
    {
        /// <summary>
        /// Holds the same seven values as SupportedPostOfficeTypes.ByDoh, but as an unordered set
        /// that is rebuilt on each access.
        /// </summary>
        public static HashSet<PostOfficeEnvironmentTypeEnum> ByDoh =>
            new HashSet<PostOfficeEnvironmentTypeEnum>
            {
                PostOfficeEnvironmentTypeEnum.Doh,
                PostOfficeEnvironmentTypeEnum.DohSandbox,
                PostOfficeEnvironmentTypeEnum.Uat,
                PostOfficeEnvironmentTypeEnum.DohdevBridge,
                PostOfficeEnvironmentTypeEnum.DohtstBridge,
                PostOfficeEnvironmentTypeEnum.DohstgBridge,
                PostOfficeEnvironmentTypeEnum.HaadSupportCustom
            };

        public static HashSet<PostOfficeEnvironmentTypeEnum> ByObtatia =>
            new HashSet<PostOfficeEnvironmentTypeEnum>
            {
                PostOfficeEnvironmentTypeEnum.ObtatiaProduction,
                PostOfficeEnvironmentTypeEnum.ObtatiaUat,
                PostOfficeEnvironmentTypeEnum.ObtatiaDevelopment,
                PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom
            };

        /// <summary>
        /// The KSA group exists only here, because SupportedPostOfficeTypes has no ordered list for
        /// it.
        /// </summary>
        public static HashSet<PostOfficeEnvironmentTypeEnum> ByKsa =>
            new HashSet<PostOfficeEnvironmentTypeEnum>
            {
                PostOfficeEnvironmentTypeEnum.KsaCitcProduction,
                PostOfficeEnvironmentTypeEnum.KsaUatSama,
                PostOfficeEnvironmentTypeEnum.KsaUatSlgHsb,
                PostOfficeEnvironmentTypeEnum.KsaUatSlgMoh,
                PostOfficeEnvironmentTypeEnum.KsaSupportCustom
            };
    }
}
