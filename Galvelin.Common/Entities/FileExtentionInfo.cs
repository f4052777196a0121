namespace Galvelin.Common.Entities
{
    /// <summary>
    /// What the shell reports about the program associated with a file extension.
    /// </summary>
    public class FileExtentionInfo
    {
        public string Command { get; set; }
        public string DDEApplication { get; set; }
        public string DDEIfExec { get; set; }
        public string DDETopic { get; set; }
        public string Executable { get; set; }
        public string FriendlyAppName { get; set; }
        public string FriendlyDocName { get; set; }
        public string NoOpen { get; set; }
        public string ShellNewValue { get; set; }
        public string DDECommand { get; set; }
    }
}
