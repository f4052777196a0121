using System.Collections.Generic;
using System.Linq;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.UI.ViewServiceLayer
{
    public static partial class ViewHelper
    {
        /// <summary>
        /// The post office environments logins are made for: the DOH ones, then the OBTATIA ones.
        /// </summary>
        public static IEnumerable<PostOfficeEnvironmentTypeEnum> GetListOfPostOfficeTypes()
        {
            return SupportedPostOfficeTypes.ByDoh().Concat(SupportedPostOfficeTypes.ByObtatia());
        }
    }
}
