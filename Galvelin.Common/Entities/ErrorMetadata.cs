namespace Galvelin.Common.Entities
{
    /// <summary>
    /// An error row read back from the Logs table.
    /// </summary>
    public class ErrorMetadata
    {
        public string ClassName { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorId { get; set; }
        public string FileName { get; set; }
        public string LineNumber { get; set; }
        public string LogDate { get; set; }
        public string ComputerName { get; set; }
    }
}
