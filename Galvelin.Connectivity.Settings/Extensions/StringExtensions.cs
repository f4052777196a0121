/*
 * Merges two JSON object strings, where the second one's values win; if either string is null or
 * empty, the other is returned as is.
 */
using Galvelin.Common.Templates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galvelin.Connectivity.Settings.Extensions
{
    public static class StringExtensions
    {
        public static string MergeJsonString(this string jsonStr, string withStr)
        {
            if (withStr.IsNullOrEmpty()) return jsonStr;
            if (jsonStr.IsNullOrEmpty()) return withStr;

            var first = JObject.Parse(jsonStr);
            var second = JObject.Parse(withStr);

            // With Replace, arrays are swapped whole: {"a":[1,2]} merged with {"a":[3]} gives
            // {"a":[3]}.
            first.Merge(second, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            return first.ToString(Formatting.Indented);
        }
    }
}
