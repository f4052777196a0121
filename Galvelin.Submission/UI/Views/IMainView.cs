/*
 * Main window contract. The window raises parameterless events and an awaitable Generate, and
 * exposes the chosen Excel file, output directory, organization and sub-transaction type. In
 * return it gets statistics data, verification and validation reports, dialogs and the upload
 * form.
 */
namespace Galvelin.Submission.UI.Views {
    using System.Collections.Generic;
    using System.Windows.Forms;
    using AppSettings;
    using Connect;
    using Connectivity.Core.Connectors;
    using Connect.Transactions;
    using Enums;
    using Galvelin.Submission.Services.Interfaces;

    public interface IMainView {
        // Events
        event SubmissionVoidHandler UpdateComboBoxPostOfficeTypes;
        event SubmissionVoidHandler UpdateComboBoxValidationRules;
        event SubmissionVoidHandler SelectExcelFile;
        event SubmissionVoidHandler OpenLogFolder;
        event SubmissionVoidHandler OpenFolder;
        event GenerationHandler Generate;
        event SubmissionVoidHandler Upload;
        event SubmissionVoidHandler LinkValidationErrorsClick;
        event SubmissionVoidHandler LinkVerificationErrorsClick;
        event SubmissionVoidHandler FalconStartUpdate;
        
        // Properties
        bool IsOpenOutputFolderLinkVisible { set; }
        string ExcelFileName { get; }
        string LastOpenDirectory { set; }
        string OutputDirectory { get; set; }
        /// <summary>
        /// Exposes a WinForms ComboBox directly, so callers depend on System.Windows.Forms.
        /// </summary>
        ComboBox ComboBoxValidationRules { get; }

        OrganizationType PostOfficeType { get; set; }
        SubTransactionTypeEnum TransactionType { get; set; }
        bool IsUploadVisible { set; }
        bool IsUploadEnable { set; }

        /// <summary>
        /// Takes both the app settings and the license service to refresh the transaction type
        /// list.
        /// </summary>
        void UpdateTransactionTypes(IAppSettings appSettings, ILicenseService licenseService);

        void StatisticClear();
        void StatisticSetData(object fileData, object summaryData);
        
        void ShowErrorMessage(string message);
        void ShowUnableToRecognizeTransactionTypeForm(ILicenseService licenseService);
        /// <summary>
        /// isShowQuestion defaults to false here and in ShowVerificationReport.
        /// </summary>
        void ShowValidationReport(IList<UploadValidationErrorMessage> result, bool isShowQuestion = false);
        void ShowVerificationReport(Repositories.Interfaces.IVerificationErrorsRepository errorsManager, bool isShowQuestion = false);
        /// <summary>
        /// Receives callbacks instead of raising events: openOutputFolder, and validationWarnings,
        /// which is optional and defaults to null.
        /// </summary>
        void ShowSuccessfulMessage(bool isMessageSingularForm, SubmissionVoidHandler openOutputFolder, IAppSettings appSettings, bool isUploadEnable, SubmissionVoidHandler validationWarnings = null);
        void PostOfficeLoginShow();
        void SettingsShow();
        void UserGuideShow();
        void RefreshControls();
        void ShowFindClaimSubmission();
        void ShowDispensedClaimedAmountsReport();
        /// <summary>
        /// Takes a post office connector together with the transactions to show in the upload form.
        /// </summary>
        void ShowUploadForm(IPostOfficeConnector connector, IList<PostOfficeTransaction> transactions);
    }
}
