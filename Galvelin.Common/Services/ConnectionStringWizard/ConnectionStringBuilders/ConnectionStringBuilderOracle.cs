/*
 * Wraps OracleConnectionStringBuilder the same way as the MySQL builder. ConnectionString parses
 * text into the builder and records a parse error instead of throwing, and the field properties
 * map onto the builder.
 */
using System;
using Oracle.ManagedDataAccess.Client;

namespace Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders
{
    public class ConnectionStringBuilderOracle : IConnectionStringBuilder
    {
        private string _connectionString;

        public bool IsErrorParseConnectionString { get; set; }

        public string ErrorMessage { get; set; }

        public string ConnectionString
        {
            get {
                // After a failed parse, the raw text is returned until a later set succeeds.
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

        public string BuilderConnectionString {
            get { return _builder.ConnectionString; }
        }

        #region IConnectionStringBuilder Members

        public string ServerName {
            // The server name is stored as the builder's Data Source.
            get { return _builder.DataSource; }
            set { _builder.DataSource = value; }
        }

        public AuthorizationTypeEnum AuthorizationType {
            get { return AuthorizationTypeEnum.SqlServerAuthorization; }
            set { }
        }

        public uint Port {
            // Port always reads 0 and ignores assignments.
            get { return 0; }
            set { }
        }

        public string Login {
            get { return _builder.UserID; }
            set { _builder.UserID = value; }
        }

        public string Password {
            get { return _builder.Password; }
            set { _builder.Password = value; }
        }

        /// <summary>
        /// Stored only on this object, so it never appears in ConnectionString.
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Field initializers run before any constructor body, so the builder exists before any
        /// property is used, even though it is declared last.
        /// </summary>
        private readonly OracleConnectionStringBuilder _builder = new OracleConnectionStringBuilder();

        #endregion
    }
}
