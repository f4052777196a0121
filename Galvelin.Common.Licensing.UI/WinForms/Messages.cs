namespace Galvelin.Common.Licensing.UI.WinForms
{
    /// <summary>
    /// Texts of the warning box the licence views show when a link or button handler fails.
    /// </summary>
    internal static class Messages
    {
        public static readonly string ExceptionMessage = "Sorry for inconvenience. An exception occured. For more information look at application log or contact to system administrator.";
        public static readonly string Error = "Error";
    }
}
