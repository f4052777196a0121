namespace Falcon.Core
{
    /// <summary>
    /// The code set statements, read as Core.SqlQueries; they are the statements of Falcon.SqlQueries.
    /// </summary>
    internal class SqlQueries : Falcon.SqlQueries
    {
    }
}
