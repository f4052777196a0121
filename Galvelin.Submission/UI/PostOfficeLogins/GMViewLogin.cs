/*
 * Runs a modal dialog that collects Post Office (or, in KSA builds, ABM) credentials, an
 * environment, an optional custom test URI, health authority licenses and optional DoH
 * credentials, and turns them into a PostOfficeLogin when Save is clicked. Load fills the
 * environment list for the current build, lays out the form and copies any existing login into the
 * fields. Changing the environment or the license text re-runs two pieces of logic. RefreshLayout
 * moves the license controls to make room for the custom URI row. The license handler shows the
 * DoH group, and grows the form by its height, only for a non-KSA Haad environment with a license
 * that one of two repositories accepts.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Falcon.Shafafiya;
using Galvelin.Common.Services;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Submission.UI.PostOfficeLogins
{
    public partial class GMViewLogin : Form
    {
        /// <summary>
        /// Holds the constructor's login until Save succeeds, then points to a newly built object,
        /// so the one passed in is not changed; callers should read it after DialogResult.OK.
        /// </summary>
        public PostOfficeLogin Login { get; private set; }
        /// <summary>
        /// Vertical distance between the URI label and the license label in the designer layout
        /// (140 - 111 = 29 pixels); the license controls move by this much when the URI row is
        /// shown or hidden.
        /// </summary>
        private readonly int _healthAuthorityLicensesControlOffset;

        /// <summary>
        /// Exceptions during setup are logged and shown in a dialog instead of being thrown, so the
        /// caller still gets a form instance.
        /// </summary>
        public GMViewLogin(PostOfficeLogin login)
        {
            try
            {
                InitializeComponent();

                // Must run after InitializeComponent and before any layout change, so it measures
                // the designer positions rather than shifted ones.
                _healthAuthorityLicensesControlOffset = Math.Abs(lblHealthAuthorityLicenses.Location.Y -
                    lblCustomPostOfficeWebServiceUri.Location.Y);
                // A null login leaves Login null, which makes Load skip filling the fields.
                if (login != null)
                {
                    Login = login;
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming first lets a whitespace-only login or password fail the emptiness
                // checks; the DoH fields are not trimmed here, so their check uses
                // IsNullOrWhiteSpace instead.
                TrimAll();
                if (!ValidateCredentials()) return;

                var environmentType = GetSelectedPostOfficeEnvironmentType();
                // Licenses are passed as the raw comma-separated text; SetLicenses returns the
                // login so the call can be chained.
                Login =
                    new PostOfficeLogin(environmentType, txtLogin.Text, txtPassword.Text).SetLicenses(
                        txtHealthAuthorityLicenses.Text);
                // ResourceUrl is set only for the custom test environment; for any other choice
                // the typed URI is ignored.
                if (PostOfficeEnvironment.IsCustomTestEnvironment(environmentType))
                {
                    Login.ResourceUrl = txtCustomPostOfficeWebServiceUri.Text;
                }
                // DoH credentials are attached only while the group is shown, so text typed before
                // the group was hidden again is dropped.
                if (groupDohCredentials.Visible)
                {
                    Login.PersonalProfile = new Connectivity.Common.Entities.PersonalProfileSettings
                    {
                        Login = txtDohLogin.Text,
                        Password = txtDohPassword.Text
                    };
                }

                // Reached only when validation passes; Cancel gets DialogResult.Cancel from the
                // designer instead.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void TrimAll()
        {
            txtLogin.Text = txtLogin.Text.Trim();
            txtPassword.Text = txtPassword.Text.Trim();
            txtCustomPostOfficeWebServiceUri.Text = txtCustomPostOfficeWebServiceUri.Text.Trim();
            txtHealthAuthorityLicenses.Text = txtHealthAuthorityLicenses.Text.Trim();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing one message
        /// and, for most checks, focusing the faulty control. Example: with both login and password
        /// empty, only the login message appears.
        /// </summary>
        private bool ValidateCredentials()
        {
            // The combo is a DropDownList, so empty text means nothing is selected.
            if (string.IsNullOrEmpty(cbPostOfficeEnvironments.Text))
            {
                MessageDialog.ShowErrorMessage(
                    string.Format("Please enter {0} to save your credentials.", PostOfficeEnvironment.ServerName),
                    "Error");
                cbPostOfficeEnvironments.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(txtLogin.Text))
            {
                MessageDialog.ShowErrorMessage("Please enter Login to save your credentials.",
                    "Error");
                txtLogin.Focus();
                return false;
            }

            // Rejects a login that GMSettings.ContainsSeparator matches; the message quotes the
            // literal "|||||".
            if (GMSettings.ContainsSeparator(txtLogin.Text))
            {
                MessageDialog.ShowErrorMessage(string.Format("Login may not contain symbols \'{0}\'.",
                    "|||||"), "Error");
                txtLogin.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageDialog.ShowErrorMessage("Please enter Password to save your credentials.",
                    "Error");
                txtPassword.Focus();
                return false;
            }

            if (GMSettings.ContainsSeparator(txtPassword.Text))
            {
                MessageDialog.ShowErrorMessage(string.Format("Password may not contain symbols \'{0}\'.",
                    "|||||"), "Error");
                txtPassword.Focus();
                return false;
            }

            var selectedEnvironment = GetSelectedPostOfficeEnvironmentType();
            if (PostOfficeEnvironment.IsCustomTestEnvironment(selectedEnvironment))
            {
                if (string.IsNullOrEmpty(txtCustomPostOfficeWebServiceUri.Text))
                {
                    MessageDialog.ShowErrorMessage(
                        string.Format("Specify your own test {0} web services URI.", PostOfficeEnvironment.ServerName),
                        "Error");
                    txtCustomPostOfficeWebServiceUri.Focus();
                    return false;
                }

                string detailedErrorMessage;
                // TestUri checks the address itself; on failure its detail text, when non-empty,
                // follows the main message after a space, and focus is left where it was.
                if (!GMManager.TestUri(txtCustomPostOfficeWebServiceUri.Text, out detailedErrorMessage))
                {
                    MessageDialog.ShowErrorMessage(
                        string.Format("URI you provided for custom {0} web services is invalid. No web service is found.",
                            PostOfficeEnvironment.ServerName) +
                        (!string.IsNullOrEmpty(detailedErrorMessage) ? " " + detailedErrorMessage : string.Empty),
                        "Error");
                    return false;
                }
            }

            // Only emptiness is checked here; the license text is not parsed at this point.
            if (string.IsNullOrEmpty(txtHealthAuthorityLicenses.Text))
            {
                MessageDialog.ShowErrorMessage("Please enter Health Authority Licenses to save your credentials.",
                    "Error");
                txtHealthAuthorityLicenses.Focus();
                return false;
            }

            // The two DoH fields must be both filled or both blank; for example, login "a" with a
            // blank password fails. This runs even while the DoH group is hidden.
            if ((string.IsNullOrWhiteSpace(txtDohLogin.Text) && !string.IsNullOrWhiteSpace(txtDohPassword.Text)) 
                || (!string.IsNullOrWhiteSpace(txtDohLogin.Text) && string.IsNullOrWhiteSpace(txtDohPassword.Text)))
            {
                MessageDialog.ShowErrorMessage("Login and password for DoH Personal Profile Access must have value or both have to be empty.",
                    "Error");
                txtDohLogin.Focus();
                return false;
            }

            return true;
        }

        private void GMViewLogin_Load(object sender, EventArgs e)
        {
            // The designer client height includes the hidden DoH group, so its height is taken off
            // first; the license handler adds it back each time it shows the group.
            try
            {
                // reset design time size of the window
                Height -= groupDohCredentials.Height;

                cbPostOfficeEnvironments.Items.Clear();
                // Sorted by GetOrderIndex, then cut to KSA-only environments in KSA builds and to
                // non-KSA environments otherwise.
                var supportedEnvironmentTypes =
                    PostOfficeEnvironment.AllEnvironmentTypes.Values.OrderBy(x => x.GetOrderIndex()).ToList();
                supportedEnvironmentTypes = GlobalSettings.IsKsaVersion
                    ? supportedEnvironmentTypes.Where(PostOfficeEnvironment.IsKsaEnvironment).ToList()
                    : supportedEnvironmentTypes.Where(x => !PostOfficeEnvironment.IsKsaEnvironment(x)).ToList();
                
                foreach (var type in supportedEnvironmentTypes)
                {
                    // The combo stores strings, so GetSelectedPostOfficeEnvironmentType depends on
                    // these strings matching keys of AllEnvironmentTypes.
                    cbPostOfficeEnvironments.Items.Add(type.ToPostOfficeEnvironmentTypeAsString());
                }
                if (GlobalSettings.IsKsaVersion)
                {
                    Text = "Login to ABM";
                    groupCredentials.Text = "Enter your credentials to login to ABM";
                    lblPostOffice.Text = "ABM Server:";
                }

                // refresh layout
                RefreshLayout();

                // RefreshLayout has already run with an empty selection, which
                // GetSelectedPostOfficeEnvironmentType treats as the build's production
                // environment.
                if (Login == null) return;

                // Setting Text on a DropDownList selects the matching item and raises
                // SelectedIndexChanged, which re-runs the layout and the DoH visibility logic.
                cbPostOfficeEnvironments.Text = Login.PostOfficeType.ToPostOfficeEnvironmentTypeAsString();

                txtLogin.Text = Login.Name;
                txtPassword.Text = Login.Password;
                // Setting this text raises TextChanged, which may show the DoH group before the
                // visibility check below.
                txtHealthAuthorityLicenses.Text = string.Join(", ", Login.Licenses);

                if (PostOfficeEnvironment.IsCustomTestEnvironment(Login.PostOfficeType))
                {
                    txtCustomPostOfficeWebServiceUri.Text = Login.ResourceUrl;
                }

                // The DoH fields are filled only when the licenses just loaded have made the group
                // visible.
                if (groupDohCredentials.Visible)
                {
                    txtDohLogin.Text = Login.PersonalProfile?.Login;
                    txtDohPassword.Text = Login.PersonalProfile?.Password;
                }
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        /// <summary>
        /// The designer positions match the URI-shown layout, and the guards make repeat calls do
        /// nothing. Hiding the URI row moves the license label from 140 to 111 and the box from 159
        /// to 130, and grows the box from 64 to 93. Showing the row again undoes this.
        /// </summary>
        private void RefreshLayout()
        {
            var environmentType = GetSelectedPostOfficeEnvironmentType();
            lblCustomPostOfficeWebServiceUri.Visible = txtCustomPostOfficeWebServiceUri.Visible =
                PostOfficeEnvironment.IsCustomTestEnvironment(environmentType);

            if (lblCustomPostOfficeWebServiceUri.Visible)
            {
                // A URI label above the license label means the license controls are already in
                // the shown-row position.
                if (lblCustomPostOfficeWebServiceUri.Location.Y < lblHealthAuthorityLicenses.Location.Y) return;

                lblHealthAuthorityLicenses.Location = new Point(lblHealthAuthorityLicenses.Location.X,
                    lblHealthAuthorityLicenses.Location.Y + _healthAuthorityLicensesControlOffset);
                txtHealthAuthorityLicenses.Location = new Point(txtHealthAuthorityLicenses.Location.X,
                    txtHealthAuthorityLicenses.Location.Y + _healthAuthorityLicensesControlOffset);
                txtHealthAuthorityLicenses.Size = new Size(txtHealthAuthorityLicenses.Width,
                    txtHealthAuthorityLicenses.Height - _healthAuthorityLicensesControlOffset);
            }
            else
            {
                // A license label at or above the URI label means the controls have already moved
                // up.
                if (lblHealthAuthorityLicenses.Location.Y <= lblCustomPostOfficeWebServiceUri.Location.Y) return;

                lblHealthAuthorityLicenses.Location = new Point(lblHealthAuthorityLicenses.Location.X,
                    lblHealthAuthorityLicenses.Location.Y - _healthAuthorityLicensesControlOffset);
                txtHealthAuthorityLicenses.Location = new Point(txtHealthAuthorityLicenses.Location.X,
                    txtHealthAuthorityLicenses.Location.Y - _healthAuthorityLicensesControlOffset);
                txtHealthAuthorityLicenses.Size = new Size(txtHealthAuthorityLicenses.Width,
                    txtHealthAuthorityLicenses.Height + _healthAuthorityLicensesControlOffset);
            }
        }

        private PostOfficeEnvironmentTypeEnum GetSelectedPostOfficeEnvironmentType()
        {
            // An empty combo (nothing chosen yet) falls back to the production environment of the
            // current build.
            if (string.IsNullOrWhiteSpace(cbPostOfficeEnvironments.Text))
            {
                return GlobalSettings.IsKsaVersion 
                    ? PostOfficeEnvironmentTypeEnum.KsaAbmProduction
                    : PostOfficeEnvironmentTypeEnum.Production;
            }
            return PostOfficeEnvironment.AllEnvironmentTypes[cbPostOfficeEnvironments.Text];
        }

        private void cbPostOfficeEnvironments_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Both steps depend on the environment, so the DoH group is checked again after
                // the layout changes.
                RefreshLayout();
                OnTxtHealthAuthorityLicensesTextChangedHandler(sender, e);
            }
            catch (Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(ex.ToString(), "Unexpected Error Message");
            }
        }

        private void OnTxtHealthAuthorityLicensesTextChangedHandler(object sender, EventArgs e)
        {
            // We can support DoH Personal Profile Access for PostOfficeEnvironmentTypeEnum.Haad
            // KSA environments don't have the API support.
            if (!GlobalSettings.IsKsaVersion
                && PostOfficeEnvironment.IsHaadEnvironment(GetSelectedPostOfficeEnvironmentType()))
            {
                // A blank license text always hides the group in the branch below.
                if (!string.IsNullOrWhiteSpace(txtHealthAuthorityLicenses.Text))
                {
                    // Splits on commas, semicolons and spaces and drops empty pieces; for example
                    // "A1, B2;C3" gives A1, B2 and C3. The loop stops at the first code either
                    // repository accepts.
                    var licenses = txtHealthAuthorityLicenses.Text.Trim()
                            .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    var nphiHospitalCodeFound = false;
                    foreach (var license in licenses)
                    {
                        if (TpaLicensesRepository.IsCodeValid(license) 
                            || PayerLicensesRepository.IsCodeValid(license))
                        {
                            nphiHospitalCodeFound = true;
                            if (!groupDohCredentials.Visible)
                            {
                                groupDohCredentials.Visible = true;
                                // Growing the form by the group height mirrors the subtraction in
                                // Load and in the hiding branches, so the height stays consistent
                                // across toggles.
                                Height += groupDohCredentials.Height;
                                // Under Mono the bottom-anchored group does not follow the form as
                                // it grows, so it is placed below the credentials group.
                                groupDohCredentials.Top = groupCredentials.Bottom + groupCredentials.Margin.Bottom + groupDohCredentials.Margin.Top;
                            }
                            break;
                        }
                    }

                    // With no accepted code, the group is hidden and the form shrinks by the same
                    // height it grew.
                    if (!nphiHospitalCodeFound && groupDohCredentials.Visible)
                    {
                        groupDohCredentials.Visible = false;
                        Height -= groupDohCredentials.Height;
                    }
                }
                else if (groupDohCredentials.Visible)
                {
                    groupDohCredentials.Visible = false;
                    Height -= groupDohCredentials.Height;
                }
            }
            else if (groupDohCredentials.Visible)
            {
                // Any KSA build or non-Haad environment hides the group.
                groupDohCredentials.Visible = false;
                Height -= groupDohCredentials.Height;
            }
        }
    }
}
