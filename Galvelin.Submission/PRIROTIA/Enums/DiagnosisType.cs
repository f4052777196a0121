namespace Galvelin.Submission.PRIROTIA.Enums {
    /// <summary>
    /// Specifies the diagnosis type for transactions
    /// </summary>
    public enum DiagnosisType : byte {
        /// <summary>
        /// Stored as a byte; values are explicit so persisted codes keep their meaning if members
        /// are reordered.
        /// </summary>
        ICD9 = 0,
        ICD10 = 1,
        Unknown = 2,
        ICD92008 = 3
    }
}
