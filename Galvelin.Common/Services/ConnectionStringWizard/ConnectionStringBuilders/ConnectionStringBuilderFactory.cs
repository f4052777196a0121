/*
 * Maps a DatabaseType to an IConnectionStringBuilder for that database and keeps the last builder
 * it handed out in one field. Asking again for the same type returns that same instance, so edits
 * made through it persist. Switching to another type replaces it with a fresh, empty builder and
 * drops the previous one.
 */
using System;
using Galvelin.Common.Repositories.Db;

namespace Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders
{
    public interface IConnectionStringBuilderFactory
    {
        IConnectionStringBuilder GetConnectionStringBuilder(DatabaseType databaseType);
    }

    public class ConnectionStringBuilderFactory : IConnectionStringBuilderFactory
    {
        /// <summary>
        /// Holds one builder at a time; its runtime type records which database it currently
        /// serves.
        /// </summary>
        private IConnectionStringBuilder _builder;

        public IConnectionStringBuilder GetConnectionStringBuilder(DatabaseType databaseType)
        {
            switch (databaseType)
            {
                case DatabaseType.SqlServer:
                    if (!(_builder is ConnectionStringBuilderMsSql))
                    {
                        _builder = new ConnectionStringBuilderMsSql();
                    }
                    return _builder;
                case DatabaseType.OracleServer:
                    if (!(_builder is ConnectionStringBuilderOracle))
                    {
                        _builder = new ConnectionStringBuilderOracle();
                    }
                    return _builder;
                case DatabaseType.MySqlServer:
                    if (!(_builder is ConnectionStringBuilderMySql))
                    {
                        _builder = new ConnectionStringBuilderMySql();
                    }
                    return _builder;
                default:
                    // Any value outside the three handled cases, such as an integer cast to the
                    // enum, throws instead of returning null.
                    throw new ArgumentOutOfRangeException(nameof(databaseType), databaseType, null);
            }
        }
    }
}
