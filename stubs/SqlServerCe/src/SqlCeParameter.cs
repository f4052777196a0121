// Stand-in for System.Data.SqlServerCe.SqlCeParameter and SqlCeParameterCollection: the members the parts call;
// each parameter is bound as a SQLite parameter of the storage class its SqlDbType maps to.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter
    {
        public SqlCeParameter()
        {
            Direction = ParameterDirection.Input;
            SqlDbType = SqlDbType.NVarChar;
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType) : this()
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlDbType SqlDbType { get; set; }

        /// <summary>
        /// In this stub DbType is a plain stored value: setting it leaves SqlDbType unchanged and
        /// ToSqlite ignores it, whereas in SQL CE's SqlCeParameter setting DbType also sets the
        /// matching SqlDbType.
        /// </summary>
        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            SqlDbType = SqlDbType.NVarChar;
        }

        internal SqliteParameter ToSqlite()
        {
            // SQLite takes input values only, so the direction is not passed on.
            return new SqliteParameter(ParameterName, ToSqliteType(SqlDbType)) { Value = Value ?? DBNull.Value };
        }

        private static SqliteType ToSqliteType(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.BigInt:
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                case SqlDbType.Bit:
                    return SqliteType.Integer;
                case SqlDbType.Float:
                case SqlDbType.Real:
                    return SqliteType.Real;
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                    return SqliteType.Blob;
                default:
                    return SqliteType.Text;
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        public SqlCeParameter Add(string parameterName, SqlDbType type)
        {
            var parameter = new SqlCeParameter(parameterName, type);
            _items.Add(parameter);
            return parameter;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_items).SyncRoot; }
        }

        public override int Add(object value)
        {
            _items.Add((SqlCeParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            _items.Clear();
        }

        public override bool Contains(object value)
        {
            return _items.Contains(value as SqlCeParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _items.IndexOf(value as SqlCeParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _items.FindIndex(x => x.ParameterName == parameterName);
        }

        public override void Insert(int index, object value)
        {
            _items.Insert(index, (SqlCeParameter)value);
        }

        public override void Remove(object value)
        {
            _items.Remove(value as SqlCeParameter);
        }

        public override void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _items[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _items[IndexOf(parameterName)] = (SqlCeParameter)value;
        }
    }
}
