using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.SqlServer;
using Galvelin.Common.Templates;
using Xunit;

namespace Galvelin.Tests.SqlCe
{
    public class SqlCeDbInfrastructureTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "galvelin-sqlce-" + Guid.NewGuid().ToString("N"));

        public SqlCeDbInfrastructureTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CodeSetDatabaseIsCreatedWrittenAndReadBackThroughTheInfrastructureFalconAsksFor()
        {
            // As Falcon does: the engine creates the file, then the connection details it builds give the infrastructure.
            var connectionString = "Data Source=" + Path.Combine(_folder, "DC1.dat");
            using (var engine = new SqlCeEngine(connectionString + ";Case Sensitive=True"))
            {
                engine.CreateDatabase();
            }
            var db = new DbConnectionDetails { ConnectionString = connectionString, DatabaseType = DatabaseType.SqlCeContext }.ToDbInfrastructure();

            db.CudOperation("CREATE TABLE Codes (Id int IDENTITY(1,1) PRIMARY KEY, Code nvarchar(450) NOT NULL, Value image NULL)");
            var id = db.CudOperation("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("A00", new byte[] { 1, 2 }));
            db.BulkInsert(CodesTable("B01", "B02"));

            db.StartTransaction();
            var committedId = db.CudOperation<long>("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("C01", null));
            db.BulkInsert(CodesTable("C02"));
            db.CommitTransaction();

            db.StartTransaction();
            db.CudOperation("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("D01", null));
            db.BulkInsert(CodesTable("D02"));
            db.RollBackTransaction();

            var rows = db.GetResultData("SELECT Id, Code, Value FROM Codes ORDER BY Id", ReadCodes);

            Assert.Equal(1, id);
            Assert.Equal(4, committedId);
            Assert.Equal(new[] { "1 A00 1,2", "2 B01 66", "3 B02 66", "4 C01 -", "5 C02 67" }, rows);
            Assert.Equal(new[] { "1 A00 1,2", "2 B01 66" },
                         db.GetResultData("SELECT Id, Code, Value FROM Codes WHERE Code < @Code ORDER BY Id", ReadCodes, Parameters("C", null), 2));
        }

        [Fact]
        public void SqlServerNameGivesTheSqlServerInfrastructure()
        {
            Assert.IsType<SqlDbInfrastructure>(DbInfrastructureFactory.Create(DatabaseType.SqlServer));
        }

        private static List<QueryParameter<SqlDbType, object>> Parameters(string code, byte[] value)
        {
            return new List<QueryParameter<SqlDbType, object>>
            {
                new QueryParameter<SqlDbType, object> { Name = "@Code", Type = SqlDbType.NVarChar, Value = code },
                new QueryParameter<SqlDbType, object> { Name = "@Value", Type = SqlDbType.Image, Value = value }
            };
        }

        private static DataTable CodesTable(params string[] codes)
        {
            var table = new DataTable("Codes");
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Value", typeof(byte[]));
            foreach (var code in codes)
            {
                table.Rows.Add(code, new[] { (byte)code[0] });
            }
            return table;
        }

        private static List<string> ReadCodes(IDataReader reader)
        {
            var rows = new List<string>();
            while (reader.Read())
            {
                var value = reader["Value"] as byte[];
                rows.Add(string.Format("{0} {1} {2}", (int)reader["Id"], reader["Code"], value == null ? "-" : string.Join(",", value)));
            }
            return rows;
        }
    }
}
