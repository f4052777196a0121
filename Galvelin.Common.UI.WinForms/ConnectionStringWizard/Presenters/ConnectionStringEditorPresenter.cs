/*
 * Keeps a raw connection string editor in step with the wizard model. The view raises
 * InitializeEditor to load the model's string into the edit box, and it raises UpdateEditText
 * after edits. Each edit is pushed into the model and the model's builder output is shown. The
 * status line then shows either the model's error message or an OK text, and on error the quoted
 * part of the message is highlighted in the editor. Dispose detaches both handlers from the view.
 */
using System;
using Galvelin.Common.Services.ConnectionStringWizard.Models;
using Galvelin.Common.UI.WinForms.ConnectionStringWizard.Views;

namespace Galvelin.Common.UI.WinForms.ConnectionStringWizard.Presenters
{
    internal class ConnectionStringEditorPresenter : IDisposable
    {
        private readonly IConnectionStringEditorView _view;
        private readonly IConnectionStringWizardModel _model;

        public ConnectionStringEditorPresenter(IConnectionStringEditorView view, IConnectionStringWizardModel model)
        {
            _view = view;
            _model = model;

            _view.InitializeEditor += OnInitializeEditorHandler;
            _view.UpdateEditText += OnUpdateEditTextHandler;
        }

        #region Event handlers

        private void OnInitializeEditorHandler()
        {
            _view.EditableText = _model.ConnectionString;
        }

        /// <summary>
        /// The model is written first, and the result text, error flag and message are then read
        /// from it.
        /// </summary>
        private void OnUpdateEditTextHandler()
        {
            _model.ConnectionString = _view.EditableText;
            _view.ResultText = _model.BuilderConnectionString;

            if (_model.IsErrorParsConnectionString)
            {
                string errorText = _model.ErrorMessage;
                _view.StatusText = errorText;
                // Example: a message reading Keyword not supported: 'serv' gives serv, which is
                // then marked in the editor.
                string subText = CutParameterName(errorText);
                // Without a quoted name the method stops here, so marks set by an earlier call are
                // not cleared.
                if (string.IsNullOrEmpty(subText))
                    return;
                _view.EditorMarkString(subText);
            }
            else
            {
                _view.StatusText = ConnectionStringWizardResources.StatusOk;
                _view.EditorUnMarkStrings();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _view.InitializeEditor -= OnInitializeEditorHandler;
            _view.UpdateEditText -= OnUpdateEditTextHandler;
        }

        #endregion

        /// <summary>
        /// Returns the text between the first pair of single quotes, otherwise between the first
        /// pair of double quotes, otherwise null; a lone quote of one kind falls through to the
        /// other kind. Adding one to IndexOf turns a miss into 0 and a hit into the position just
        /// past the quote.
        /// </summary>
        private static string CutParameterName(string text)
        {
            var firstIndex = text.IndexOf('\'') + 1;
            var lastIndex = text.IndexOf('\'', firstIndex);
            if (firstIndex >= 0 && lastIndex >= 0)
                return text.Substring(firstIndex, lastIndex - firstIndex);

            firstIndex = text.IndexOf('"') + 1;
            lastIndex = text.IndexOf('"', firstIndex);
            if (firstIndex >= 0 && lastIndex >= 0)
                return text.Substring(firstIndex, lastIndex - firstIndex);

            return null;
        }
    }
}
