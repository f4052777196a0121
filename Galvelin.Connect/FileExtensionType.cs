namespace Galvelin.Connect
{
    /// <summary>
    /// File kinds the transaction files, reports and attachments come in. Spellings that differ
    /// only in case are aliases.
    /// </summary>
    public enum FileExtensionType
    {
        None = 0,
        Xml = 1,
        XML = Xml,
        Zip = 2,
        ZIP = Zip,
        Csv = 3,
        CSV = Csv,
        PDF = 4,
        GZip = 5,
        Base64 = 6
    }
}
