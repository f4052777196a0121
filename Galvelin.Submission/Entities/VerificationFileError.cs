/*
 * Immutable record of one verification problem, located by worksheet and column and described in
 * text; all three values are fixed by the constructor.
 */
namespace Galvelin.Submission.Entities
{
    public class VerificationFileError
    {
        public string Worksheet { get; }

        public string Column { get; }

        public string Description { get; }

        public VerificationFileError(string worksheet, string column, string description)
        {
            Worksheet = worksheet;
            Column = column;
            Description = description;
        }
    }
}
