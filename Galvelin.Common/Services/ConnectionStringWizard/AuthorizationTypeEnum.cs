namespace Galvelin.Common.Services.ConnectionStringWizard
{
    /// <summary>
    /// Windows and Database are the names the wizard's presenter uses for the same two choices.
    /// </summary>
    public enum AuthorizationTypeEnum
    {
        WindowsAuthorization = 0,
        Windows = WindowsAuthorization,
        SqlServerAuthorization = 1,
        Database = SqlServerAuthorization
    }
}
