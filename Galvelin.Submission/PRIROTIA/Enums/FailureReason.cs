/*
 * Zero means no failure, and each mismatch kind has its own negative value.
 */
namespace Galvelin.Submission.PRIROTIA.Enums {
    public enum FailureReason {
        None = 0,
        CodeMismatch = -1,
        QuantityMismatch = -2,
        OrderingClinicianMismatch = -3,
        NonEpicPrescription = -4
    }
}
