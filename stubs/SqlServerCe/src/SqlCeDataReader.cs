// Stand-in for System.Data.SqlServerCe.SqlCeDataReader over a SQLite reader. SQLite stores few value kinds, so each
// value is handed back as the CLR type SQL CE gives for the column's declared type (int as Int32, tinyint as Byte,
// datetime as DateTime, ...); results with no declared type, such as COUNT(*), come as Int32 when they fit.
using System.Collections;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader _inner;

        internal SqlCeDataReader(SqliteDataReader inner)
        {
            _inner = inner;
        }

        public override int Depth
        {
            get { return _inner.Depth; }
        }

        public override int FieldCount
        {
            get { return _inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return _inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return _inner.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return _inner.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool Read()
        {
            return _inner.Read();
        }

        public override bool NextResult()
        {
            return _inner.NextResult();
        }

        public override string GetName(int ordinal)
        {
            return _inner.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return _inner.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return _inner.GetDataTypeName(ordinal);
        }

        public override Type GetFieldType(int ordinal)
        {
            switch (BaseTypeName(ordinal))
            {
                case "int":
                case "integer":
                    return typeof(int);
                case "bigint":
                    return typeof(long);
                case "smallint":
                    return typeof(short);
                case "tinyint":
                    return typeof(byte);
                case "bit":
                    return typeof(bool);
                case "numeric":
                case "decimal":
                case "money":
                    return typeof(decimal);
                case "datetime":
                    return typeof(DateTime);
                case "uniqueidentifier":
                    return typeof(Guid);
                default:
                    return _inner.GetFieldType(ordinal);
            }
        }

        public override object GetValue(int ordinal)
        {
            if (_inner.IsDBNull(ordinal))
            {
                return DBNull.Value;
            }
            var type = GetFieldType(ordinal);
            if (type == typeof(int))
            {
                var value = _inner.GetInt64(ordinal);
                // SQLite does not hold a column declared int to 32 bits, so a stored 3000000000
                // comes back here as a long, while a SQL CE int column only ever yields Int32.
                return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
            }
            if (type == typeof(DateTime))
            {
                return _inner.GetDateTime(ordinal);
            }
            if (type == typeof(Guid))
            {
                return _inner.GetGuid(ordinal);
            }
            if (type == typeof(decimal))
            {
                return _inner.GetDecimal(ordinal);
            }
            var raw = _inner.GetValue(ordinal);
            // tinyint, smallint and bit values come from SQLite as Int64 and are narrowed by
            // Convert.ChangeType, so a stored 300 in a tinyint column throws OverflowException
            // here, a value a SQL CE tinyint column cannot hold in the first place.
            return type == raw.GetType() ? raw : Convert.ChangeType(raw, type);
        }

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return _inner.IsDBNull(ordinal);
        }

        public override bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(GetValue(ordinal));
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal));
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return _inner.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return _inner.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return _inner.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return _inner.GetDouble(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return _inner.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return _inner.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return _inner.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return _inner.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return _inner.GetInt64(ordinal);
        }

        public override string GetString(int ordinal)
        {
            return _inner.GetString(ordinal);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override DataTable GetSchemaTable()
        {
            return _inner.GetSchemaTable();
        }

        public override void Close()
        {
            _inner.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The declared type in lower case without its length, e.g. "nvarchar" for "nvarchar (450)".
        /// </summary>
        private string BaseTypeName(int ordinal)
        {
            var name = (_inner.GetDataTypeName(ordinal) ?? string.Empty).ToLowerInvariant();
            var parenthesis = name.IndexOf('(');
            return (parenthesis >= 0 ? name.Substring(0, parenthesis) : name).Trim();
        }
    }
}
