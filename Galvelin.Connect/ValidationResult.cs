namespace Galvelin.Connect
{
    /// <summary>
    /// Outcome of a validation run: Code 0 is success, -1000 a failed validator, other codes come
    /// from the post office reply.
    /// </summary>
    public class ValidationResult
    {
        public int Code { get; set; }
        public string Description { get; set; }
        public ValidationErrorsCollection ErrorCollection { get; set; }
    }
}
