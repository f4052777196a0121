/*
 * Fills the success view's message and attaches two caller-supplied actions to its events,
 * detaching the same delegates in Dispose. The message starts with the transaction type's text and
 * continues with ABM Server wording when IsKsaVersion is set, or Post Office wording otherwise,
 * each in singular or plural form.
 */
#region

using System;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.UI.Views;

#endregion

namespace Galvelin.Submission.Presenters
{
    public class SuccessfulGenerationPresenter : IDisposable
    {
        #region Fields

        private readonly ISuccessfulGenerationView _view;
        private readonly SubmissionVoidHandler _validationWarnings;
        private readonly SubmissionVoidHandler _openOutputFolder;

        #endregion

        #region Public constructors

        public SuccessfulGenerationPresenter(ISuccessfulGenerationView view, SubTransactionTypeEnum type, IAppSettings appSettings, bool isMessageSingularForm, SubmissionVoidHandler openOutputFolder, SubmissionVoidHandler validationWarnings)
        {
            _view = view;

            // Four texts are possible. For example, IsKsaVersion true with isMessageSingularForm
            // false gives the type text followed by the plural files sentence, which ends with the
            // upload to ABM Server.
            if (appSettings.IsKsaVersion)
                _view.Message = $@"{type.ToTransactionTypeAsString()} {(isMessageSingularForm ? "file is generated successfully.\r\nYou can open Output folder or upload the file to ABM Server." 
                                : "files are generated successfully.\r\nYou can open Output folder or upload the files to ABM Server.")}";
            else
                _view.Message = $@"{type.ToTransactionTypeAsString()} {(isMessageSingularForm ? "transaction is generated successfully.\r\nYou can open Output folder or upload the file to Post Office."
                                : "transaction are generated successfully.\r\nYou can open Output folder or upload the files to Post Office.")}";

            _validationWarnings = validationWarnings;
            _openOutputFolder = openOutputFolder;
            // Adding a null delegate adds nothing, so when no validationWarnings is passed the
            // warnings event gets no handler from here.
            _view.OnValidationWarnings += _validationWarnings;
            _view.OnOpenOutputFolder += _openOutputFolder;
        }

        #endregion

        #region Public methods

        public void Dispose()
        {
            _view.OnValidationWarnings -= _validationWarnings;
            _view.OnOpenOutputFolder -= _openOutputFolder;
        }

        #endregion        
    }
}
