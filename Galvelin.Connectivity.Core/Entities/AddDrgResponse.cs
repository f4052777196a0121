namespace Galvelin.Connectivity.Core.Entities
{
    /// <summary>
    /// Class that represents an Add DRG API respond.
    /// </summary>
    public class AddDrgResponse : BaseResponse
    {
        /// <summary>
        /// The e-claim file with the DRG added.
        /// </summary>
        public readonly byte[] DrgFileContent;

        /// <summary>
        /// The name of the e-claim file with the DRG added.
        /// </summary>
        public readonly string DrgFileName;

        /// <summary>
        /// The audit file of the DRG grouping.
        /// </summary>
        public readonly byte[] AuditFileContent;

        /// <summary>
        /// The report file of the DRG grouping.
        /// </summary>
        public readonly byte[] ReportFileContent;

        /// <summary>
        /// The error report in case of errors found in the e-claim file.
        /// </summary>
        public readonly byte[] ErrorReport;

        /// <summary>
        /// Initializes a new <see cref="AddDrgResponse"/> when only error resulted.
        /// </summary>
        /// <param name="responseCode">Represents the operation reply</param>
        /// <param name="errorMessage">Error message describing the ErrorCode</param>
        public AddDrgResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage)
            : base(responseCode, errorMessage)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="AddDrgResponse"/>.
        /// </summary>
        public AddDrgResponse(ShafafiyaReplyCodeEnum responseCode, string errorMessage, byte[] drgFileContent, string drgFileName,
            byte[] auditFileContent, byte[] reportFileContent, byte[] errorReport)
            : base(responseCode, errorMessage)
        {
            DrgFileContent = drgFileContent;
            DrgFileName = drgFileName;
            AuditFileContent = auditFileContent;
            ReportFileContent = reportFileContent;
            ErrorReport = errorReport;
        }
    }
}
