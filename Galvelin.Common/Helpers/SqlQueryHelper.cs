/*
 * Builds a readable copy of a SQL command by writing each named parameter's value, in quotes, in
 * place of its placeholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using Galvelin.Common.Entities;

namespace Galvelin.Common.Helpers
{
    public static class SqlQueryHelper
    {
        public static string GetActualQuery(string query, IList<QueryParameter<SqlDbType, object>> parameters = null, bool skipBlob = false) {
            if (parameters == null) {
                return query;
            }

            foreach (var parameter in parameters) {
                if (parameter.Type != SqlDbType.VarBinary && parameter.Type != SqlDbType.Binary && parameter.Type != SqlDbType.Image) {
                    // The name loses its @ and must appear as a whole word after @, so @id matches
                    // but @idx does not. The value is written in single quotes, so 5 becomes '5'
                    // and null becomes ''.
                    query = Regex.Replace(query, @"@\b" + parameter.Name.Replace("@", string.Empty) + @"\b", string.Format("'{0}'", parameter.Value));
                }
                else if (!skipBlob) {
                    // Binary values become uppercase hex after 0x and are also quoted. With
                    // skipBlob their placeholders stay unchanged.
                    var str = parameter.Value == null
                        ? null
                        : "0x" + string.Concat(((byte[]) parameter.Value).Select(b => b.ToString("X2")));
                    query = Regex.Replace(query, @"@\b" + parameter.Name.Replace("@", string.Empty) + @"\b", string.Format("'{0}'", str));
                }
            }

            return query;
        }

    }
}
