using System;
using Galvelin.Connect;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Common.Entities;
using PayerReplyCodeEnum = Galvelin.Connectivity.Core.ShafafiyaReplyCodeEnum;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel
{
    /// <summary>
    /// ViewModel for the dataSource class which is used to store the Upload window info into the grid
    /// </summary>
    public class UploadFileViewModel
    {
        /// <summary>
        /// Used as the index into the presenter's transaction list; the upload loop finds a row by
        /// matching Id to that index.
        /// </summary>
        public int Id { get; set; }

        public string SenderId { get; set; }

        public string ReceiverId { get; set; }

        /// <summary>
        /// Copied onto the transaction's file name before upload; a ".zip" extension makes the
        /// content be sent zipped.
        /// </summary>
        public string TransactionFile { get; set; }

        public string TransactionId { get; set; }

        public DateTime? TransactionDate { get; set; }

        public decimal? PaymentAmount { get; set; }

        public decimal? ClaimedAmount { get; set; }

        public decimal? PatientShare { get; set; }

        public int? RecordCount { get; set; }

        public string DispositionFlag { get; set; }

        /// <summary>
        /// Gets or sets the Post Office status description for the response.
        /// </summary>
        public string StatusDescription { get; set; }

        public UploadStatusEnum Status { get; set; }

        /// <summary>
        /// Checked before each upload: a row at Success is skipped, so re-running an upload only
        /// resends files that did not succeed.
        /// </summary>
        public UploadStatusEnum UploadStatus { get; set; }

        /// <summary>
        /// Error description, which is returned from the Post Office system.
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Response code, which is returned from the Post Office system.
        /// </summary>
        public PayerReplyCodeEnum ResponseCode { get; set; }

        /// <summary>
        /// Internal validation report content, which returns from the Post Office system and will be saved in the file.
        /// </summary>
        public byte[] ErrorReportContent { get; set; }


        /// <summary>The validation error report description.</summary>
        public string ErrorReportDescription { get; set; }

        /// <summary>
        /// The value that allows to upload this transaction.
        /// </summary>
        public bool ToUpload { get; set; }
    }
}
