namespace Falcon
{
    /// <summary>
    /// Messages of the exceptions Falcon throws.
    /// </summary>
    internal static class ErrorMessages
    {
        /// <summary>
        /// {0} is the code type.
        /// </summary>
        public const string UNSUPPORTED_CODETYPE = "Code type {0} is not supported.";

        public const string LOAD_CACHE_ERROR = "The codes could not be loaded from the local code set file.";
    }
}
