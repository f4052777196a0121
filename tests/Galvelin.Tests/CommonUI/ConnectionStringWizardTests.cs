/*
 * Drives the connection string wizard form and its model for MySQL and SQL Server. The form test
 * runs the modal dialog through DialogDriver, fills its fields by control name and presses OK. It
 * then parses the string handed back through the ref argument. The model tests build a string from
 * properties, list the databases of a MySQL server, and report a string that fails to parse.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services.ConnectionStringWizard;
using Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders;
using Galvelin.Common.Services.ConnectionStringWizard.Db;
using Galvelin.Common.Services.ConnectionStringWizard.Models;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard;
using Galvelin.Tests.MainWindow;
using Xunit;

namespace Galvelin.Tests.CommonUI
{
    /// <summary>
    /// One class, so the tests never run at once: the wizard model keeps its builder in a static
    /// field.
    /// </summary>
    [Collection(DialogDriver.Collection)]
    public class ConnectionStringWizardTests
    {
        [Fact]
        public void WizardBuildsAMySqlConnectionStringFromItsFields()
        {
            var databaseType = DatabaseType.MySqlServer;
            // Both ref arguments go in and come back through ShowDialog, and the connection string
            // starts as null.
            string connectionString = null;
            // This is set on the dialog's thread inside the driver and checked after that thread
            // has ended.
            var portPanelVisible = false;

            var result = DialogDriver.Run(() =>
                {
                    using (var wizard = new ConnectionStringWizardForm())
                        return wizard.ShowDialog(ref databaseType, ref connectionString);
                },
                nameof(ConnectionStringWizardForm),
                form =>
                {
                    // The panel's visibility is read before any field is changed, as the form
                    // first showed it for MySQL.
                    portPanelVisible = form.Find<Panel>("panelPort").Visible;
                    form.Find<TextBox>("txtServerName").Text = "127.0.0.1";
                    form.Find<NumericUpDown>("numPort").Value = 3307;
                    form.Find<TextBox>("txtLogin").Text = "submission";
                    form.Find<TextBox>("txtPassword").Text = "s3cret";
                    form.Find<ComboBox>("cmbDatabase").Text = "claims";
                    form.Find<Button>("btnOk").PerformClick();
                });

            Assert.Equal(DialogResult.OK, result);
            Assert.True(portPanelVisible);
            Assert.Equal(DatabaseType.MySqlServer, databaseType);
            // DbConnectionStringBuilder parses any provider's string and looks keys up without
            // regard to case, so these checks hold however the wizard capitalises its keys.
            var parsed = new DbConnectionStringBuilder {ConnectionString = connectionString};
            Assert.Equal("127.0.0.1", parsed["server"]);
            // Parsed values are strings, so the port set as 3307 is compared as "3307".
            Assert.Equal("3307", parsed["port"]);
            Assert.Equal("submission", parsed["user id"]);
            Assert.Equal("s3cret", parsed["password"]);
            Assert.Equal("claims", parsed["database"]);
        }

        [Fact]
        public void MySqlConnectorListsTheServersDatabases()
        {
            const string database = "galvelin_tests";
            MainWindowTests.CreateDatabase(database);
            try
            {
                var model = new ConnectionStringWizardModel(new DatabaseFactory(), new ConnectionStringBuilderFactory(), DatabaseType.MySqlServer)
                {
                    ServerName = "127.0.0.1",
                    Login = "galvelin",
                    Password = "galvelin"
                };

                // GetDatabasesNamesList asks the server named by the model's fields for its
                // databases.
                Assert.Contains(database, model.GetDatabasesNamesList());
            }
            finally
            {
                // The database is dropped even when the assert failed, so the next run can create
                // it again.
                MainWindowTests.Mysql($"DROP DATABASE {database};");
            }
        }

        [Fact]
        public void ModelBuildsASqlServerConnectionStringAndReportsAParseError()
        {
            // The port goes in ServerName after a comma, the form SQL Server uses, and SQL Server
            // authorisation with a login and a password is chosen.
            var model = new ConnectionStringWizardModel(new DatabaseFactory(), new ConnectionStringBuilderFactory(), DatabaseType.SqlServer)
            {
                ServerName = "127.0.0.1,1433",
                AuthorizationType = AuthorizationTypeEnum.SqlServerAuthorization,
                Login = "sa",
                Password = "s3cret",
                DatabaseName = "PostOfficeLogsDb"
            };

            var parsed = new SqlConnectionStringBuilder(model.ConnectionString);
            Assert.Equal("127.0.0.1,1433", parsed.DataSource);
            // IntegratedSecurity being false shows that the SQL Server authorisation type led to a
            // login and a password rather than Windows sign-in.
            Assert.False(parsed.IntegratedSecurity);
            Assert.Equal("sa", parsed.UserID);
            Assert.Equal("s3cret", parsed.Password);
            Assert.Equal("PostOfficeLogsDb", parsed.InitialCatalog);
            Assert.False(model.IsErrorParsConnectionString);

            // A string with an unknown key must raise the parse-error flag, and the error message
            // must name that key. The string must also be kept as typed rather than rebuilt.
            model.ConnectionString = "Data Source=127.0.0.1;Bogus Key=1";

            Assert.True(model.IsErrorParsConnectionString);
            Assert.Contains("bogus key", model.ErrorMessage.ToLowerInvariant());
            Assert.Equal("Data Source=127.0.0.1;Bogus Key=1", model.ConnectionString);
        }
    }
}
