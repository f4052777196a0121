/*
 * Shared integer limits and a marker value: the largest Int32 as a buffer size, -1, and a ceiling
 * for parallelism.
 */
namespace Galvelin.Connectivity.Common.Constants
{
    // ReSharper disable once InconsistentNaming

    public static class ConnectivityConstants
    {
        // http://msdn.microsoft.com/en-us/library/system.int32.maxvalue(v=vs.110).aspx
        public const int MAX_BUFFER_SIZE = 2147483647;
        public const int DOES_NOT_USE    = -1;
        public const int MAX_DEGREE_OF_PARALLELISM = 100000;
    }
}
