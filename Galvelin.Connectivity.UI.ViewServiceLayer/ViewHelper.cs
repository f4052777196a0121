/*
 * Builds the display strings for the post office types, one per type, in the order that
 * GetListOfPostOfficeTypes returns them.
 */
using System.Collections.Generic;
using System.Linq;
using Galvelin.Common.Extensions;
using Galvelin.Connect;
using Galvelin.Connectivity.Settings;

namespace Galvelin.Connectivity.UI.ViewServiceLayer
{
    public static partial class ViewHelper
    {
        public static IEnumerable<string> GetListOfPostOfficesAsString()
        {
            return GetListOfPostOfficeTypes().Select(x => x.ToPostOfficeEnvironmentTypeAsString());
        }
    }
}
