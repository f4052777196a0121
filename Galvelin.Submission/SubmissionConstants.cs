/*
 * A compile-time constant of 50, copied into every assembly that references it.
 */
namespace Galvelin.Submission {
    public static class SubmissionConstants {
        public const int CLAIMS_PAGE_SIZE = 50;
    }
}
