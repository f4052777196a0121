// Stand-in for Oracle.ManagedDataAccess (the Framework build is not served): the connection-string
// builder the connection-string wizard edits, over DbConnectionStringBuilder.
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>
    /// Only Data Source, User Id and Password have properties here, whereas the real builder also
    /// has typed properties for its other keywords, such as Pooling.
    /// </summary>
    public class OracleConnectionStringBuilder : DbConnectionStringBuilder
    {
        private const string DATA_SOURCE = "Data Source";
        private const string USER_ID = "User Id";
        private const string PASSWORD = "Password";

        public OracleConnectionStringBuilder()
        {
        }

        public OracleConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get { return GetString(DATA_SOURCE); }
            set { SetString(DATA_SOURCE, value); }
        }

        public string UserID
        {
            get { return GetString(USER_ID); }
            set { SetString(USER_ID, value); }
        }

        public string Password
        {
            get { return GetString(PASSWORD); }
            set { SetString(PASSWORD, value); }
        }

        private string GetString(string keyword)
        {
            object value;
            return TryGetValue(keyword, out value) ? (string)value : string.Empty;
        }

        private void SetString(string keyword, string value)
        {
            if (string.IsNullOrEmpty(value))
                Remove(keyword);
            else
                this[keyword] = value;
        }
    }
}
