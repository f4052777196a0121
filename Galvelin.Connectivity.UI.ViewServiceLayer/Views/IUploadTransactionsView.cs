/*
 * Two-way contract for the transaction upload screen. The view exposes the upload files,
 * environment type, validation flag and upload settings, and raises events to open a validation
 * report, view a file's contents, start an upload under a cancellation token and report a file
 * uploaded successfully. Its methods let the caller show the report form, file contents, per-file
 * upload status and finishing or error messages.
 */
using System;
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Core.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    public delegate void OpenReportHandler(IDictionary<string, byte[]> errorReportsDictionary);
    public delegate void OpenFileContentHandler(int fileId );
    public delegate void CancellationVoidHandler(System.Threading.CancellationToken token);
    public delegate void TransactionSuccessfullyUploadedHandler(UploadFileViewModel uploadFileViewModel);

    public interface IUploadTransactionsView
    {
        #region Setters

        /// <summary>
        /// Write-only: the caller can push transactions in but cannot read them back.
        /// </summary>
        IList<PostOfficeTransaction> Transactions { set; }

        #endregion

        #region Getters
        PostOfficeEnvironmentTypeEnum PostOfficeEnvironmentType { get; set; }
        IList<UploadFileViewModel> UploadFiles { get; }
        bool IsValidate { get; }
        #endregion

        #region Upload Settings

        UploadTransactionsSettings UploadTransactionsSettings { get; set; }
        #endregion

        #region Events

        event OpenReportHandler OpenReport;
        event OpenFileContentHandler OpenFileContent;
        event CancellationVoidHandler UploadTransactions;
        event TransactionSuccessfullyUploadedHandler TransactionSuccessfullyUploaded;

        #endregion

        #region Public methods

        void OpenReportForm(IList<UploadValidationErrorMessage> errorMessages, IDictionary<string, byte[]> errorReportDictionary);
        void OpenFileContentViewer(byte[] content);

        void UpdateUploadStatus(int fileId, UploadResponse response);
        void ShowUploadFinishedMessage();
        /// <summary>
        /// Leaving fileId null ties the error to no particular file.
        /// </summary>
        void ShowUnexpectedErrorMessage(Exception ex, int? fileId = null);

        void ShowErrorMessage(string message, string header = "Error");
        #endregion 

    }
}
