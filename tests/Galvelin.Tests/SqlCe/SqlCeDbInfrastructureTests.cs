/*
 * Checks that the database layer works end to end when it is handed a SQL Server Compact
 * connection. A file is created with SqlCeEngine, the connection details become an infrastructure,
 * and statements, bulk inserts, transactions and reader callbacks are run against it. One test
 * also saves a claim submission through the claims repository and reads it back with a join.
 * Another checks which infrastructure the factory gives for SQL Server. Each test instance works
 * in its own temporary folder, which the constructor creates and Dispose deletes with everything
 * in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.SqlServer;
using Galvelin.Common.Templates;
using Galvelin.Connect;
using Galvelin.Connect.Services.Extensions;
using Galvelin.Connect.Services.Repositories.Database;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Transactions.Haad;
using Xunit;

namespace Galvelin.Tests.SqlCe
{
    public class SqlCeDbInfrastructureTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID keeps the database files of different tests and runs apart. xUnit builds a
        /// new instance for each test, so every test starts with an empty folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "galvelin-sqlce-" + Guid.NewGuid().ToString("N"));

        public SqlCeDbInfrastructureTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete removes the database files the test created along with the
            // folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CodeSetDatabaseIsCreatedWrittenAndReadBackThroughTheInfrastructureFalconAsksFor()
        {
            // As Falcon does: the engine creates the file, then the connection details it builds give the infrastructure.
            var connectionString = "Data Source=" + Path.Combine(_folder, "DC1.dat");
            // Case Sensitive=True is given only to the engine that creates the file; the
            // connection string handed to the infrastructure leaves it out.
            using (var engine = new SqlCeEngine(connectionString + ";Case Sensitive=True"))
            {
                engine.CreateDatabase();
            }
            // ToDbInfrastructure picks the implementation from DatabaseType, here the SQL Server
            // Compact context.
            var db = new DbConnectionDetails { ConnectionString = connectionString, DatabaseType = DatabaseType.SqlCeContext }.ToDbInfrastructure();

            // IDENTITY(1,1) numbers rows from 1 in insert order, and the id assertions below rely
            // on that numbering.
            db.CudOperation("CREATE TABLE Codes (Id int IDENTITY(1,1) PRIMARY KEY, Code nvarchar(450) NOT NULL, Value image NULL)");
            // The test expects CudOperation to return the new row's identity, so this first insert
            // yields 1.
            var id = db.CudOperation("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("A00", new byte[] { 1, 2 }));
            // B01 and B02 get identities 2 and 3, and each Value holds the code of its first
            // letter, 66.
            db.BulkInsert(CodesTable("B01", "B02"));

            db.StartTransaction();
            // Inside the transaction this insert gets identity 4, returned as long through the
            // generic overload. Its null Value reads back as "-".
            var committedId = db.CudOperation<long>("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("C01", null));
            db.BulkInsert(CodesTable("C02"));
            db.CommitTransaction();

            // Rows added here by statement and by bulk insert must both be undone by the rollback,
            // since neither D01 nor D02 appears in the expected rows.
            db.StartTransaction();
            db.CudOperation("INSERT INTO Codes (Code, Value) VALUES (@Code, @Value)", Parameters("D01", null));
            db.BulkInsert(CodesTable("D02"));
            db.RollBackTransaction();

            var rows = db.GetResultData("SELECT Id, Code, Value FROM Codes ORDER BY Id", ReadCodes);

            Assert.Equal(1, id);
            Assert.Equal(4, committedId);
            Assert.Equal(new[] { "1 A00 1,2", "2 B01 66", "3 B02 66", "4 C01 -", "5 C02 67" }, rows);
            // Three rows sort before "C" (A00, B01, B02), yet only the first two are expected, so
            // the final argument 2 is expected to cap the rows read.
            Assert.Equal(new[] { "1 A00 1,2", "2 B01 66" },
                         db.GetResultData("SELECT Id, Code, Value FROM Codes WHERE Code < @Code ORDER BY Id", ReadCodes, Parameters("C", null), 2));
        }

        [Fact]
        public void ClaimSubmissionWithAPackageIsSavedToASqlCeFileAndReadBack()
        {
            // This file is created without the case-sensitivity option.
            var connectionString = "Data Source=" + Path.Combine(_folder, "Claims.sdf");
            using (var engine = new SqlCeEngine(connectionString))
            {
                engine.CreateDatabase();
            }
            var details = new DbConnectionDetails { ConnectionString = connectionString, DatabaseType = DatabaseType.SqlCeContext };
            var db = details.ToDbInfrastructure();
            // The three tables hold the columns for a submission header, its claims and their
            // contracts.
            db.CudOperation("CREATE TABLE header (headeruniqueid nvarchar(50), headertransactionname nvarchar(50), headersenderid nvarchar(50), headerreceiverid nvarchar(50), headertransactiondate datetime, headerrecordcount int, headerdispositionflag nvarchar(50), headerxmlfileoriginalname nvarchar(255), headerxmlfilename nvarchar(255), headerxmlfilecontent ntext, headervalidationrulesset int, headerpostofficefileid nvarchar(50), headeruploaddate datetime)");
            db.CudOperation("CREATE TABLE claim (claimuniqueid nvarchar(50), claimid nvarchar(50), claimidpayer nvarchar(50), claimmemberid nvarchar(50), claimpayerid nvarchar(50), claimproviderid nvarchar(50), claimemiratesidnumber nvarchar(50), claimgross numeric(18,2), claimpatientshare numeric(18,2), claimnet numeric(18,2), claimheaderuniqueid nvarchar(50), claimuploaddate datetime, claimdatesettlement datetime)");
            db.CudOperation("CREATE TABLE contract (contractuniqueid nvarchar(50), contractpackagename nvarchar(50), contractclaimuniqueid nvarchar(50), contractheaderuniqueid nvarchar(50), contractuploaddate datetime)");

            var transaction = new ClaimSubmissionTransaction
            {
                SenderId = "MF1234".ToSourceableString(),
                ReceiverId = "A001".ToSourceableString(),
                TransactionDate = new DateTime(2024, 3, 5, 14, 30, 0).ToSourceableNullableDateTime(),
                DispositionFlag = DispositionFlagEnum.Test.ToSourceableEnum()
            };
            // Only the first claim carries a package name, so the second must come back without
            // one.
            transaction.AddRootObject(new DohRootObject { Id = "CLM-1".ToSourceableString(), PackageName = "Gold".ToSourceableString() });
            transaction.AddRootObject(new DohRootObject { Id = "CLM-2".ToSourceableString() });

            var repository = new ClaimSubmissionDatabaseRepository();
            // The repository is given the connection details rather than db, so it reaches the
            // file on its own.
            repository.SaveTransaction(transaction, details);

            // As a caller reads claims back: the claim rows joined with their contract of the same header.
            var claims = db.GetResultData("SELECT claim.*, contractpackagename, NULL AS memberbirthdate, NULL AS memberamenorrhoeaweeks, " +
                                          "NULL AS memberbreastfeedingstatus, NULL AS membergender, NULL AS memberweight, NULL AS membercreatinineclearance, " +
                                          "NULL AS encounteruniqueid, NULL AS diagnosisuniqueid, NULL AS activityuniqueid FROM claim LEFT JOIN contract " +
                                          "ON contractclaimuniqueid = claimuniqueid AND contractheaderuniqueid = claimheaderuniqueid ORDER BY claimid",
                                          reader => repository.ParseClaims(reader).ToList());

            // The LEFT JOIN keeps claims that have no matching contract row. CLM-2's package value
            // is expected to be null or empty, and it concatenates to "CLM-2 ".
            Assert.Equal(new[] { "CLM-1 Gold", "CLM-2 " }, claims.Select(c => c.Id.Value + " " + c.PackageName.Value));
        }

        [Fact]
        public void SqlServerNameGivesTheSqlServerInfrastructure()
        {
            // IsType checks the exact type, so a subclass of SqlDbInfrastructure would fail this
            // test.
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

        /// <summary>
        /// The table's name and its Code and Value columns match the Codes table, and Id is left to
        /// the identity.
        /// </summary>
        private static DataTable CodesTable(params string[] codes)
        {
            var table = new DataTable("Codes");
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Value", typeof(byte[]));
            foreach (var code in codes)
            {
                // Each code becomes one row whose Value is a single byte cast from its first
                // character; for example, "C02" gives 67.
                table.Rows.Add(code, new[] { (byte)code[0] });
            }
            return table;
        }

        private static List<string> ReadCodes(IDataReader reader)
        {
            var rows = new List<string>();
            while (reader.Read())
            {
                // A NULL column comes back as DBNull, which is not a byte[], so as gives null and
                // the row shows "-".
                var value = reader["Value"] as byte[];
                // Id is unboxed as int to match the int column; any other column type would make
                // this cast throw.
                rows.Add(string.Format("{0} {1} {2}", (int)reader["Id"], reader["Code"], value == null ? "-" : string.Join(",", value)));
            }
            return rows;
        }
    }
}
