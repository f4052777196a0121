/*
 * Modal dialog for adding or editing a post office login: login name, password, post office type,
 * a custom web services URI, Health Authority licenses and optional personal-profile credentials.
 * It is the view half of an EditLoginPresenter, created in each constructor, and talks to it
 * through the IEditLoginView events and methods. On Load it records the personal-profile row
 * height, then raises OnUpdateView. UpdateViewState fills the editors from a login, and
 * GetUpdatedData builds a new login from them. Save validates the editors, raises OnSaveChanges,
 * reads the presenter's UpdatedLogin and hands the old and new login to an optional callback.
 * Whenever the type or licenses text changes, the URI panel and personal-profile row are shown or
 * hidden again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galvelin.Common;
using Galvelin.Common.Extensions;
using Galvelin.Common.Templates;

using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Connectivity.Common.Extensions;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer;
using Galvelin.Connectivity.UI.ViewServiceLayer.Exceptions;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Presenters;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;

namespace Galvelin.Connectivity.UI.Forms
{
    public partial class EditLoginForm : Form, IEditLoginView
    {
        /// <summary>
        /// Error text for any editor whose Validating was cancelled, and for a blank URI.
        /// </summary>
        private const string ERR_EMPTY_VALUE = "May not be empty";
        private const string ERR_INVALID_URL = "URL has invalid format";

        /// <summary>
        /// Index in lytLogin of the row that holds gbPersonalProfile; setting its height to 0 hides
        /// the section.
        /// </summary>
        private const int PERSONAL_PROFILE_ROW = 1;

        private readonly EditLoginPresenter _presenter;
        /// <summary>
        /// That row's designer height, restored when the section becomes visible again (40, the
        /// percent set in the designer).
        /// </summary>
        private float _ppSectionHeight;

        /// <summary>
        /// The login passed in, or null in new-login mode; it reaches the save callback as
        /// oldLogin.
        /// </summary>
        private PostOfficeLogin _loginToEdit;
        private SaveCallback _saveCallback;

        public EditLoginForm()
        {
            InitializeComponent();

            _presenter = new EditLoginPresenter(this, null);
            _loginToEdit = null;
        }

        public EditLoginForm(PostOfficeLogin login)
        {
            InitializeComponent();

            _presenter = new EditLoginPresenter(this, login, null);
            _loginToEdit = login;
        }

        /// <summary>
        /// The model is checked before any controls are built, so a null model throws without
        /// creating them.
        /// </summary>
        public EditLoginForm(PostOfficeLogin login, IConnectivitySettingsModel model)
        {
            model.ThrowIfNull();
            InitializeComponent();

            _presenter = new EditLoginPresenter(this, login, model);
            _loginToEdit = login;
        }

        /// <summary>
        /// The row is shown only when there is licenses text, a post office is selected whose
        /// environment is neither OBTATIA nor KSA, and the presenter finds a valid payer or TPA
        /// number in the text. TabStop follows visibility so the zero-height fields cannot be
        /// reached with Tab.
        /// </summary>
        private EditLoginForm ShowPersonalProfileSection(string licenses)
        {
            bool isVisible =  licenses != null
                &&  IsActivePostOfficeMayHavePersonalProfileSection()
                &&  _presenter.CheckLicensesIfContainsValidPayerOrTpaNumber(licenses);

            lytLogin.RowStyles[PERSONAL_PROFILE_ROW].Height = isVisible 
                                                            ? _ppSectionHeight 
                                                            : 0;

            tePPLoginName.TabStop = isVisible;
            tePPLoginPassword.TabStop = isVisible;

            return this;
        }

        /// <summary>
        /// Returns this for chaining; the callback runs from BtnSave_Click after a login has been
        /// built.
        /// </summary>
        public EditLoginForm SetSavingCallback(SaveCallback callback)
        {
            LoggerExtensions.ToLog("Set saving callback in EditLoginForm", log4net.Core.Level.Debug);
            _saveCallback = callback;
            return this;
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            // IsStateValid shows error icons on every failing editor; the dialog stays open with
            // no event raised.
            if (!IsStateValid())
            {
                return;
            }

            var toClose = true;

            try
            {
                // UpdatedLogin is read only after the OnSaveChanges subscribers have run.
                OnSaveChanges?.Invoke();

                // A login the view could not build is refused and the dialog stays open: handing
                // null to the callback would delete the login being edited.
                if (_presenter.UpdatedLogin == null)
                {
                    DialogResult = DialogResult.None;
                    return;
                }

                if (_saveCallback != null)
                {
                    LoggerExtensions.ToLog("Run saving callback", log4net.Core.Level.Debug);
                    // A LoginExistsException thrown here or from the event above is caught below.
                    _saveCallback(_loginToEdit, _presenter.UpdatedLogin);
                }
            }
            catch (LoginExistsException ex)
            {
                // DialogResult None keeps the modal form open after the error message, and toClose
                // skips the close below.
                DialogResult = DialogResult.None;
                LoggerExtensions.ToLog($"Error when saving login changes: {ex}", log4net.Core.Level.Error);
                MessageDialog.ShowErrorMessage(ex.Message, "Error");
                toClose = false;
            }

            if (toClose)
            {
                // Set only once the save succeeded: under Mono setting it closes a modal form.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Clears IsModified on the five validated editors before OnCancelChanges is raised.
            SetComponentsModifyingState(false);
            OnCancelChanges?.Invoke();

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The cast runs first, so every sender must be a TextEdit; LookUpEdit and MemoEdit both
        /// derive from it.
        /// </summary>
        private void textEdit_Validating(object sender, CancelEventArgs e)
        {
            var textEditControl = (TextEdit)sender;

            if (sender is LookUpEdit)
            {
                var lookUpControl = (LookUpEdit)sender;
                // The post office lookup fails on empty text even when hidden, unlike the other
                // editors.
                e.Cancel = string.IsNullOrEmpty(lookUpControl.Text);
                return;
            }
            
            // Text is trimmed, so "   " fails; a hidden editor always passes.
            if (textEditControl.Visible && textEditControl.Text.Trim().IsNullOrEmpty())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// One message for every editor wired here, whatever made its validation fail.
        /// </summary>
        private void tbTextEdit_InvalidValue(object sender, InvalidValueExceptionEventArgs e)
        {
            e.ErrorText = ERR_EMPTY_VALUE;
        }

        /// <summary>
        /// The URI editor is hidden when Panel1 is collapsed for a post office with a predefined
        /// URL, and then it is not checked.
        /// </summary>
        private void hteUrl_Validating(object sender, CancelEventArgs e)
        {
            var textEditControl = (TextEdit)sender;
            if (!textEditControl.Visible)
            {
                return;
            }

            // A visible, non-blank URI triggers a real GET request, so validation can block the UI
            // for up to 5 seconds.
            e.Cancel = !IsUrlSetUp(textEditControl.Text) || !IsUrlAddressIsReachable(textEditControl.Text);
        }

        /// <summary>
        /// A blank URI gets the empty-value message; a malformed or unreachable one both get the
        /// invalid-URL message.
        /// </summary>
        private void hteUrl_InvalidValue(object sender, InvalidValueExceptionEventArgs e)
        {
            if (!IsUrlSetUp(hteUrl.Text))
            {
                e.ErrorText = ERR_EMPTY_VALUE;
                return;
            }

            e.ErrorText = ERR_INVALID_URL;
        }

        private void component_TextChanged(object sender, EventArgs e)
        {
            ResetValidationResult((BaseEdit)sender);
        }

        private void cbPostOfficeType_TextChanged(object sender, EventArgs e)
        {
            ResetValidationResult((BaseEdit)sender);
            // A type change decides both whether the URI panel is shown and, through the
            // environment check, the personal-profile row.
            SetControlVisibility();
        }

        public void UpdateViewState(PostOfficeLogin login)
        {
            tbLoginName.ErrorIconAlignment = ErrorIconAlignment.BottomRight;
            tbLoginPassword.ErrorIconAlignment = ErrorIconAlignment.BottomRight;
            cbPostOfficeType.ErrorIconAlignment = ErrorIconAlignment.BottomRight;
            hteUrl.ErrorIconAlignment = ErrorIconAlignment.BottomRight;
            meLicenses.ErrorIconAlignment = ErrorIconAlignment.MiddleRight;

            // The post office list is loaded only on the first call; later calls keep the existing
            // data source.
            if (cbPostOfficeType.Properties.DataSource is null)
            {
                cbPostOfficeType.Properties.DataSource = ViewHelper.GetListOfPostOfficesAsString().ToList();
            }

            // New-login mode clears the selection and leaves the other editors as they are.
            if (login is null)
            {
                cbPostOfficeType.Text = null;
                SetControlVisibility();
                return;
            }

            tbLoginName.Text = login.Name;
            tbLoginPassword.Text = login.Password;
            // Licenses are joined for display, e.g. ["A1","B2"] shows "A1, B2"; null shows an
            // empty memo.
            meLicenses.Text = string.Join(", ", login.Licenses ?? new string[0]);

            // The stored URI is shown only for types without a predefined URL, matching what
            // GetUpdatedData reads back.
            if (!login.PostOfficeType.HasPredefinedUrl())
            {
                hteUrl.Text = login.ResourceUrl;
            }
            
            tePPLoginName.Text = login.PersonalProfile.Login;
            tePPLoginPassword.Text = login.PersonalProfile.Password;

            var enumString = login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString();
            // Selects the row whose column, named after the Nec member with spaces added, matches
            // the type's display string; an empty string falls back to row 0.
            cbPostOfficeType.ItemIndex = !enumString.IsNullOrEmpty()
                                       ? cbPostOfficeType.Properties.GetDataSourceRowIndex(
                                             nameof(PostOfficeEnvironmentTypeEnum.Nec).AddSpaces(),
                                             enumString)
                                       : 0;

            SetControlVisibility();
        }

        /// <summary>
        /// Returns null when the input is rejected with LoginException or with the ArgumentException
        /// Login throws for a blank name or password or a bad URL, so callers must handle null.
        /// </summary>
        public PostOfficeLogin GetUpdatedData()
        {
            try
            {
                // A new login is built from the editors on every call; the type is parsed from the
                // lookup's display text.
                var login = new PostOfficeLogin(cbPostOfficeType.Text.ToPostOfficeEnvironmentType(),
                                                tbLoginName.Text,
                                                tbLoginPassword.Text)
                            {
                                PersonalProfile = new PersonalProfileSettings
                                                  {
                                                      Login = tePPLoginName.Text,
                                                      Password = tePPLoginPassword.Text
                                                  }
                            };

                login.SetLicenses(meLicenses.Text);

                // The URI is copied only when the field is in use, so a leftover value for a
                // predefined type is dropped.
                if (!login.PostOfficeType.HasPredefinedUrl())
                {
                    login.ResourceUrl = hteUrl.Text;
                }

                return login;
            }
            catch (Exception ex) when (ex is Common.Exceptions.LoginException || ex is ArgumentException)
            {
                LoggerExtensions.ToLog($"Exception occured when new login creating process. Details: {ex}", log4net.Core.Level.Warn);
                return null;
            }
        }

        private void EditLoginForm_Load(object sender, EventArgs e)
        {
            // Read before OnUpdateView, because UpdateViewState may set this row to 0 and a later
            // read would store 0 for good.
            _ppSectionHeight = lytLogin.RowStyles[PERSONAL_PROFILE_ROW].Height;
            OnUpdateView?.Invoke();
        }

        private void meLicenses_TextChanged(object sender, EventArgs e)
        {
            ResetValidationResult((BaseEdit)sender);
            // Editing the licenses can show or hide the personal-profile row as a valid number
            // appears or disappears.
            ShowPersonalProfileSection(meLicenses.Text);
        }

        public event Action OnUpdateView;

        public event Action OnSaveChanges;

        public event Action OnCancelChanges;

        #region Private

        private bool IsPostOfficeSelected()
        {
            return !string.IsNullOrEmpty(cbPostOfficeType.Text);
        }

        private PostOfficeEnvironmentTypeEnum GetActivePostOfficeType()
        {
            return cbPostOfficeType.Text.ToPostOfficeEnvironmentType();
        }

        /// <summary>
        /// With nothing selected this is false, so the URI panel stays collapsed.
        /// </summary>
        private bool IsActivePostOfficeTypeCustom()
        {
            if (!IsPostOfficeSelected())
            {
                return false;
            }

            return !GetActivePostOfficeType().HasPredefinedUrl();
        }

        private bool IsActivePostOfficeMayHavePersonalProfileSection()
        {
            if (!IsPostOfficeSelected())
            {
                return false;
            }

            var postOfficeEnv = GetActivePostOfficeType();

            // OBTATIA and KSA environments never show the personal-profile section.
            return !PostOfficeEnvironment.IsObtatiaEnvironment(postOfficeEnv)
                && !PostOfficeEnvironment.IsKsaEnvironment(postOfficeEnv);
        }

        private void SetControlVisibility()
        {
            // Collapsing Panel1 hides hteUrl, which makes hteUrl_Validating pass without a check.
            splitContainer.Panel1Collapsed = !IsActivePostOfficeTypeCustom();
            ShowPersonalProfileSection(meLicenses.Text);
        }

        private bool IsStateValid()
        {
            SetComponentsModifyingState(true);

            // The non-short-circuit & runs every DoValidate, so each invalid editor gets its icon,
            // not only the first one. The personal-profile fields are not validated.
            return tbLoginName.DoValidate()
                & tbLoginPassword.DoValidate()
                & cbPostOfficeType.DoValidate()
                & meLicenses.DoValidate()
                & hteUrl.DoValidate();
        }

        /// <summary>
        /// Covers the same five editors that IsStateValid validates.
        /// </summary>
        private void SetComponentsModifyingState(bool isModify)
        {
            tbLoginName.IsModified = isModify;
            tbLoginPassword.IsModified = isModify;
            cbPostOfficeType.IsModified = isModify;
            meLicenses.IsModified = isModify;
            hteUrl.IsModified = isModify;
        }

        private void ResetValidationResult(BaseEdit component)
        {
            // An error icon is cleared as soon as the text changes, before the next validation.
            component.ErrorText = string.Empty;
        }

        private bool IsUrlSetUp(string url)
        {
            return !string.IsNullOrWhiteSpace(url);
        }

        /// <summary>
        /// With makeRequest false only the format is checked. A relative string such as "abc"
        /// passes IsWellFormedUriString, but CreateHttp throws, so it returns false.
        /// </summary>
        private bool IsUrlAddressIsReachable(string url, bool makeRequest = true)
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
            {
                return false;
            }

            if (makeRequest)
            {
                HttpWebRequest request;
                try
                {
                    request = WebRequest.CreateHttp(url);
                }
                catch
                {
                    return false;
                }
                
                // The GET uses the current Windows credentials and a 5000 ms timeout.
                request.Timeout = 5000;
                request.Method = "GET";
                request.UseDefaultCredentials = true;

                try
                {
                    using var response = (HttpWebResponse) request.GetResponse();
                    // Only 200 counts as reachable: a 204 returns false, and a 404 makes
                    // GetResponse throw a WebException, which also returns false.
                    return response.StatusCode == HttpStatusCode.OK;
                }
                catch (WebException)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion


        #region Public

        public static DialogResult ShowNewLoginMode()
        {
            // The form is disposed once the modal closes; no save callback is set on this path.
            using var form = new EditLoginForm();
            return form.ShowDialog();
        }

        public static DialogResult ShowEditLoginMode(PostOfficeLogin login)
        {
            using var form = new EditLoginForm(login);
            return form.ShowDialog();
        }

        public static DialogResult ShowEditLoginMode(PostOfficeLogin login, IConnectivitySettingsModel model)
        {
            using var form = new EditLoginForm(login, model);
            return form.ShowDialog();
        }

        #endregion

        /// <summary>
        /// oldLogin is null when a new login is added.
        /// </summary>
        public delegate void SaveCallback(PostOfficeLogin oldLogin, PostOfficeLogin newLogin);
    }
}
