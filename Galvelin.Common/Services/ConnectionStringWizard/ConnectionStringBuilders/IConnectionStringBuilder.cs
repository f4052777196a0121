namespace Galvelin.Common.Services.ConnectionStringWizard.ConnectionStringBuilders
{
    /// <summary>
    /// Edits one database's connection string part by part. ConnectionString keeps text that does
    /// not parse, with IsErrorParseConnectionString and ErrorMessage set.
    /// </summary>
    public interface IConnectionStringBuilder
    {
        bool IsErrorParseConnectionString { get; set; }
        string ErrorMessage { get; set; }
        string ConnectionString { get; set; }
        string BuilderConnectionString { get; }
        string ServerName { get; set; }
        AuthorizationTypeEnum AuthorizationType { get; set; }
        uint Port { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        string DatabaseName { get; set; }
    }
}
