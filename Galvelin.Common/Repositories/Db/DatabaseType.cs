namespace Galvelin.Common.Repositories.Db
{
    /// <summary>
    /// Names that mean one database share one value, so a back-end reporting one name is found
    /// when another is asked for.
    /// </summary>
    public enum DatabaseType
    {
        SqlServer = 0,
        MSSql = SqlServer,
        MSSQL = SqlServer,
        OracleServer = 1,
        Oracle = OracleServer,
        MySqlServer = 2,
        MsAccess = 3,
        SqlCe = 4,
        SqlCeContext = SqlCe,
        Sqlite = 5,
        Interbase = 6
    }
}
