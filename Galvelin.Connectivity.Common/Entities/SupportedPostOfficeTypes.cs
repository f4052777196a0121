/*
 * Returns the DOH and Obtatia environment groups as lists sorted by each value's GetOrderIndex.
 * Each call builds and sorts a new list, so callers may change it freely.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect;

namespace Galvelin.Connectivity.Common.Entities
{
    public static class SupportedPostOfficeTypes
    {
        /// <summary>
        /// OrderBy is stable, so values with equal order indexes keep the order written below.
        /// </summary>
        public static IList<PostOfficeEnvironmentTypeEnum> ByDoh()
            => new List<PostOfficeEnvironmentTypeEnum>
                {
                    PostOfficeEnvironmentTypeEnum.Doh,
                    PostOfficeEnvironmentTypeEnum.Uat,
                    PostOfficeEnvironmentTypeEnum.DohSandbox,
                    PostOfficeEnvironmentTypeEnum.DohstgBridge,
                    PostOfficeEnvironmentTypeEnum.DohtstBridge,
                    PostOfficeEnvironmentTypeEnum.DohdevBridge,
                    PostOfficeEnvironmentTypeEnum.HaadSupportCustom
                }
                .OrderBy(x => x.GetOrderIndex())
                .ToList();

        /// <summary>
        /// Holds the same four values as SupportedPostOfficeEnvironments.ByObtatia, but ordered
        /// rather than hashed.
        /// </summary>
        public static IList<PostOfficeEnvironmentTypeEnum> ByObtatia()
            => new List<PostOfficeEnvironmentTypeEnum>
                {
                    PostOfficeEnvironmentTypeEnum.ObtatiaProduction,
                    PostOfficeEnvironmentTypeEnum.ObtatiaUat,
                    PostOfficeEnvironmentTypeEnum.ObtatiaDevelopment,
                    PostOfficeEnvironmentTypeEnum.OrdinarySupportCustom
                }
                .OrderBy(x => x.GetOrderIndex())
                .ToList();
    }
}
