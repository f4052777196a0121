/*
 * Wraps MySqlConnectionStringBuilder so a MySQL connection string can be edited field by field or
 * as a whole. Setting ConnectionString parses the text into the builder and records any parse
 * error instead of throwing. The field properties read and write the builder directly.
 */
using System;
using MySql.Data.MySqlClient;

namespace Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders
{
    public class ConnectionStringBuilderMySql : IConnectionStringBuilder
    {
        private string _connectionString;

        public bool IsErrorParseConnectionString { get; set; }

        public string ErrorMessage { get; set; }

        public string ConnectionString
        {
            get {
                // While the last parse has failed, the raw text is returned even after field
                // edits, which change only the builder. A later successful set clears the flag.
                return IsErrorParseConnectionString ? _connectionString : _builder.ConnectionString;
            }
            set {
                _connectionString = value;
                try {
                    _builder.ConnectionString = value;
                    IsErrorParseConnectionString = false;
                    ErrorMessage = string.Empty;
                }
                catch (Exception ex) {
                    IsErrorParseConnectionString = true;
                    ErrorMessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Always the builder's own text, even after a failed parse.
        /// </summary>
        public string BuilderConnectionString {
            get { return _builder.ConnectionString; }
        }

        private readonly MySqlConnectionStringBuilder _builder = new MySqlConnectionStringBuilder();

        private const int DefaultPort = 3306;

        public ConnectionStringBuilderMySql() {
            // Port starts at 3306 until a connection string or the Port property changes it.
            _builder.Port = DefaultPort;
        }

        #region IConnectionStringBuilder Members

        public string ServerName {
            get { return _builder.Server; }
            set { _builder.Server = value; }
        }

        public AuthorizationTypeEnum AuthorizationType {
            // Always reports SqlServerAuthorization; assignments are ignored.
            get { return AuthorizationTypeEnum.SqlServerAuthorization; }
            set { }
        }

        public uint Port {
            get { return _builder.Port; }
            set { _builder.Port = (uint) value; }
        }

        public string Login {
            get { return _builder.UserID; }
            set { _builder.UserID = value; }
        }

        public string Password {
            get { return _builder.Password; }
            set { _builder.Password = value; }
        }

        public string DatabaseName {
            get { return _builder.Database; }
            set { _builder.Database = value; }
        }

        #endregion
    }
}
