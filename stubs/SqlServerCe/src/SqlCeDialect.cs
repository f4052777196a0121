// Part of the System.Data.SqlServerCe stand-in: rewrites the SQL CE forms that SQLite does not know into SQLite's,
// leaving the rest of the statement as written.
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        // @@IDENTITY: the last identity made in this session, NULL while none was (SQLite's rowid is 0 then).
        private static readonly Regex Identity = new Regex(@"@@IDENTITY\b", RegexOptions.IgnoreCase);

        // A column declared "int IDENTITY(1,1)" or "IDENTITY" becomes SQLite's INTEGER, which as the primary key
        // is the rowid and numbers new rows itself.
        private static readonly Regex IdentityColumn = new Regex(
            @"(?<!@)\b(?:(?:big|small|tiny)?int(?:eger)?\s+)?IDENTITY\b(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?",
            RegexOptions.IgnoreCase);

        // SELECT TOP(n) / TOP n at the start of the statement becomes a LIMIT at its end.
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*",
                                                      RegexOptions.IgnoreCase);

        public static string ToSqlite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            var result = Identity.Replace(sql, "NULLIF(last_insert_rowid(), 0)");
            result = IdentityColumn.Replace(result, "INTEGER");
            var top = Top.Match(result);
            if (top.Success)
            {
                var count = top.Groups[2].Success ? top.Groups[2].Value : top.Groups[3].Value;
                result = top.Groups[1].Value + result.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + count;
            }
            return result;
        }
    }
}
