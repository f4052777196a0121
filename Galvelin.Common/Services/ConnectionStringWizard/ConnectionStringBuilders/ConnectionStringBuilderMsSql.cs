/*
 * Adapts SqlConnectionStringBuilder to the wizard's builder interface, exposing server,
 * authentication, login, password and database as typed properties. Setting ConnectionString
 * parses the text. On failure the raw text is kept, and the getter returns it together with the
 * error. After a successful parse the getter returns the builder's normalized form, which also
 * reflects later property edits.
 */
using System;
using System.Data.SqlClient;

namespace Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders
{
    public class ConnectionStringBuilderMsSql : IConnectionStringBuilder
    {
        private readonly SqlConnectionStringBuilder _builder = new SqlConnectionStringBuilder();
        private string _connectionString;

        public bool IsErrorParseConnectionString { get; set; }
        public string ErrorMessage { get; set; }

        public string ConnectionString
        {
            get => IsErrorParseConnectionString
                ? _connectionString
                : _builder.ConnectionString;
            // The raw value is stored before parsing, so an unparsable string can still be
            // returned unchanged by the getter.
            set
            {
                _connectionString = value;

                try
                {
                    _builder.ConnectionString = value;
                    IsErrorParseConnectionString = false;
                    ErrorMessage = string.Empty;
                }
                catch (Exception e)
                {
                    IsErrorParseConnectionString = true;
                    ErrorMessage = e.Message;
                }
            }
        }

        /// <summary>
        /// Always the builder's own text, even while the last parse failed, unlike
        /// ConnectionString.
        /// </summary>
        public string BuilderConnectionString => _builder.ConnectionString;

        public string ServerName
        {
            get => _builder.DataSource;
            set => _builder.DataSource = value;
        }

        /// <summary>
        /// Maps Integrated Security onto the enum: true reads as WindowsAuthorization, false as
        /// SqlServerAuthorization. Assigning any value other than WindowsAuthorization turns
        /// integrated security off.
        /// </summary>
        public AuthorizationTypeEnum AuthorizationType
        {
            get => !_builder.IntegratedSecurity
                ? AuthorizationTypeEnum.SqlServerAuthorization
                : AuthorizationTypeEnum.WindowsAuthorization;

            set => _builder.IntegratedSecurity = (value == AuthorizationTypeEnum.WindowsAuthorization);
        }

        /// <summary>
        /// Reads as zero and discards writes, so a non-default SQL Server port has to be written
        /// into ServerName instead.
        /// </summary>
        public uint Port
        {
            // Нет ключевого слова порта
            get => 0;
            set { }
        }

        public string Login
        {
            get => _builder.UserID;
            set => _builder.UserID = value;
        }

        public string Password
        {
            get => _builder.Password;
            set => _builder.Password = value;
        }

        public string DatabaseName
        {
            get => _builder.InitialCatalog;
            // A null assignment is ignored, so the current catalog stays as it was.
            set
            {
                if (value != null)
                {
                    _builder.InitialCatalog = value;
                }
            }
        }
    }
}
