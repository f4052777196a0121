/*
 * Re-encodes the quoted FileName values in search response text and returns empty input untouched.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace Galvelin.Connectivity.Common.Extensions
{
    public static class PostOfficeResponseExtensions
    {
        public static string EncodeFileNameInSearchResponse(this string poSearchResponsePlainText)
        {
            if (string.IsNullOrEmpty(poSearchResponsePlainText)) {return poSearchResponsePlainText;}

            // A value with a space or double quote after its first character does not match and is
            // left unchanged.
            return Regex.Replace(poSearchResponsePlainText
                , "FileName='(.[^ \"]+)'"
                , match => $"FileName='{HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(match.Groups[1].Value))}'"
            );
        }
    }
}
