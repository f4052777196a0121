// Stand-in for ErikEJ.SqlCe's bulk copy (not served): the members Galvelin.Common.SqlCe calls. The rows of a DataTable are written with
// one prepared SQLite INSERT, inside the caller's transaction or, without one, inside a transaction of its own.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace ErikEJ.SqlCe
{
    public enum SqlCeBulkCopyOptions
    {
        Default = 0
    }

    public sealed class SqlCeBulkCopyColumnMappingCollection
    {
        internal readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();

        public void Add(string sourceColumn, string destinationColumn)
        {
            Items.Add(new KeyValuePair<string, string>(sourceColumn, destinationColumn));
        }
    }

    public sealed class SqlCeBulkCopy : IDisposable
    {
        private readonly SqlCeConnection _connection;
        private readonly SqlCeTransaction _transaction;

        public SqlCeBulkCopy(SqlCeConnection connection, SqlCeBulkCopyOptions copyOptions, SqlCeTransaction transaction)
        {
            _connection = connection;
            _transaction = transaction;
            ColumnMappings = new SqlCeBulkCopyColumnMappingCollection();
        }

        public string DestinationTableName { get; set; }

        public SqlCeBulkCopyColumnMappingCollection ColumnMappings { get; private set; }

        /// <summary>
        /// Without mappings each column of the table goes to the destination column of the same name.
        /// </summary>
        public void WriteToServer(DataTable table)
        {
            var mappings = ColumnMappings.Items.Count > 0
                ? ColumnMappings.Items
                : table.Columns.Cast<DataColumn>().Select(x => new KeyValuePair<string, string>(x.ColumnName, x.ColumnName)).ToList();

            var ownTransaction = _transaction == null ? _connection.Inner.BeginTransaction() : null;
            try
            {
                using (var command = _connection.Inner.CreateCommand())
                {
                    command.Transaction = ownTransaction ?? _transaction.Inner;
                    command.CommandText = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", DestinationTableName,
                                                        string.Join(", ", mappings.Select(x => "[" + x.Value + "]")),
                                                        string.Join(", ", mappings.Select((x, i) => "@p" + i)));
                    var parameters = mappings.Select((x, i) => command.Parameters.Add(new SqliteParameter("@p" + i, null))).ToList();
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        for (var i = 0; i < mappings.Count; i++)
                        {
                            parameters[i].Value = row[mappings[i].Key] ?? DBNull.Value;
                        }
                        command.ExecuteNonQuery();
                    }
                }
                if (ownTransaction != null)
                {
                    ownTransaction.Commit();
                }
            }
            finally
            {
                if (ownTransaction != null)
                {
                    ownTransaction.Dispose();
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
