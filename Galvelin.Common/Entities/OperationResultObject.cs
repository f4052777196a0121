namespace Galvelin.Common.Entities
{
    public class OperationResultObject
    {
        public OperationResultStatus OperationResult { get; set; }
    }

    /// <summary>
    /// The status a stored procedure returns in its OperationStatus output parameter.
    /// </summary>
    public enum OperationResultStatus
    {
        Success = 0,
        Failed = 1
    }
}
