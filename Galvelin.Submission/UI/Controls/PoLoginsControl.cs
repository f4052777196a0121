/*
 * Lets the user pick a post office environment and one of its logins, and remembers that choice in
 * the application settings. On construction and on each UpdateEnvironments call, the post office
 * list is rebuilt from the configured logins and bound to cbPostOffice, and the stored default
 * post office is selected. A post office selection change rebinds cbLogin through UpdateLogins,
 * which selects the stored default login. A user login change is written back by SaveDefaultLogin.
 * The shared _isInitialization flag keeps selections made by the code itself from being saved.
 */
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;
using Galvelin.Connectivity.Settings;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities;
using Galvelin.Submission.UI.PostOfficeLogins;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Templates;

namespace Galvelin.Submission.UI.Controls
{
    public partial class PoLoginsControl : UserControl
    {
        /// <summary>
        /// Name of the pseudo-login that stands for all logins of a post office; PostOfficeLogins
        /// and SaveDefaultLogin recognise it by this name alone.
        /// </summary>
        private static readonly string ALL_LOGIN = "(All)";

        /// <summary>
        /// True while the control fills or selects items itself, so SaveDefaultLogin ignores those
        /// selection changes.
        /// </summary>
        private bool _isInitialization;
        private readonly IAppSettings _appSettings;
        /// <summary>
        /// Filled by InitializePostOfficeEnvironments and bound to cbPostOffice; each item also
        /// carries its login list.
        /// </summary>
        private List<PostOfficeItem> _poItems;

        public PostOfficeEnvironmentTypeEnum? PostOfficeType
        {
            get { return (cbPostOffice.SelectedItem as PostOfficeItem)?.PoType; }
        }

        public IList<PostOfficeLogin> PostOfficeLogins
        {
            get
            {
                if (!PostOfficeType.HasValue) return null;
                // With no login selected, the selection is treated as the "(All)" entry.
                PostOfficeLogin activePostOfficeLogin = (cbLogin.SelectedItem as PostOfficeLogin) ??
                                                        new PostOfficeLogin(PostOfficeType.Value, ALL_LOGIN, "no_pwd");
                // Example: logins [(All), A, B] with "(All)" selected return [A, B]; with B
                // selected the result is [B].
                if (activePostOfficeLogin.Name == ALL_LOGIN)
                {
                    return
                        _poItems.First(x => x.PoType == PostOfficeType)
                            .Logins.Where(x => x.Name != ALL_LOGIN)
                            .ToList();
                }
                return new List<PostOfficeLogin>() {activePostOfficeLogin};
            }
        }

        public PoLoginsControl()
        {
            InitializeComponent();
            _appSettings = new AppSettings.AppSettings();
            UpdateEnvironments();
        }

        public void UpdateEnvironments()
        {
            _isInitialization = true;
            InitializePostOfficeEnvironments();
            GetDefaultPostOfficeItem();
            _isInitialization = false;
        }

        private void cbPostOfficeSelectedIndexChangedHandler(object sender, System.EventArgs e)
        {
            UpdateLogins(PostOfficeType);
        }

        private void cbLoginSelectedIndexChangedHandler(object sender, System.EventArgs e)
        {
            SaveDefaultLogin();
        }

        private void InitializePostOfficeEnvironments()
        {
            // Takes the distinct post office types that have configured logins, keeps only KSA or
            // only non-KSA types depending on IsKsaVersion, and sorts them by GetOrderIndex.
            IOrderedEnumerable<PostOfficeEnvironmentTypeEnum> postOffices
                = _appSettings.IsKsaVersion
                ? GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Logins.Select(x => x.PostOfficeType).Distinct().Where(PostOfficeEnvironment.IsKsaEnvironment).OrderBy(x => x.GetOrderIndex())
                : GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Logins.Select(x => x.PostOfficeType).Distinct()
                    .Where(x => !PostOfficeEnvironment.IsKsaEnvironment(x)).OrderBy(x => x.GetOrderIndex());

            _poItems = new List<PostOfficeItem>();

            foreach (PostOfficeEnvironmentTypeEnum postOffice in postOffices)
            {
                // Types whose display string is blank are left out of the list.
                if (!string.IsNullOrWhiteSpace(postOffice.ToPostOfficeEnvironmentTypeAsString()))
                {
                    _poItems.Add(new PostOfficeItem()
                    {
                        PoName = postOffice.ToPostOfficeEnvironmentTypeAsString(),
                        PoType = postOffice
                    });
                }
            }
            foreach (PostOfficeItem poItem in _poItems)
            {
                poItem.Logins =
                    GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.GetLoginsBy(
                        poItem.PoType);
                // The "(All)" entry is added only when a post office has at least two logins, so
                // choosing it always stands for more than one login.
                if (poItem.Logins.Count > 1)
                {
                    poItem.Logins.Insert(0, new PostOfficeLogin(poItem.PoType, ALL_LOGIN, "no_pwd"));
                }
            }
            cbPostOffice.DisplayMember = "PoName";
            // Binding can change the selection and so run UpdateLogins while _isInitialization is
            // still set.
            cbPostOffice.DataSource = _poItems;
        }

        private void UpdateLogins(PostOfficeEnvironmentTypeEnum? poType)
        {
            cbLogin.DisplayMember = "Name";
            if (!poType.HasValue)
            {
                cbLogin.DataSource = null;
                return;
            }
            if (_poItems == null)
            {
                cbLogin.DataSource = null;
                return;
            }
            IList<PostOfficeLogin> logins =
                _poItems.First(x => x.PoType == poType).Logins;
            // The previous flag value is kept so that a call nested inside UpdateEnvironments
            // stays in initialization mode. The finally block restores it even if binding throws.
            bool wasInitialization = _isInitialization;
            _isInitialization = true;
            try
            {
                cbLogin.DataSource = logins;
                cbLogin.SelectedItem = GetDefaultLogin(logins);
            }
            finally
            {
                _isInitialization = wasInitialization;
            }
        }

        private void GetDefaultPostOfficeItem()
        {
            // With no post offices, nothing is selected, and so no logins are bound.
            if (_poItems.IsNullOrEmpty())
            {
                cbPostOffice.SelectedItem = null;
                return;
            }
            // Only the first stored default entry decides which post office is selected at start.
            DefaultPostOfficeLogin defaultPoType =
                _appSettings.DefaultPostOfficeLogins.FirstOrDefault();
            if (defaultPoType == null)
            {
                cbPostOffice.SelectedItem = _poItems.First();
                return;
            }

            PostOfficeItem item = _poItems.FirstOrDefault(x => x.PoType == defaultPoType.PoType);
            if (item == null)
            {
                cbPostOffice.SelectedItem = _poItems.First();
                return;
            }
            cbPostOffice.SelectedItem = item;
        }

        /// <summary>
        /// The post office is read from cbPostOffice, not from the logins argument. With no stored
        /// default, the first entry is returned, which is "(All)" when that entry was inserted.
        /// </summary>
        private Login GetDefaultLogin(IEnumerable<Login> logins)
        {
            DefaultPostOfficeLogin item =
                _appSettings.DefaultPostOfficeLogins.FirstOrDefault(x => x.PoType == PostOfficeType);
            if (item == null)
            {
                return logins.First();
            }
            if (!PostOfficeType.HasValue) return null;
            return
                GlobalSettings.ConnectivitySettingsRepository.ConnectivitySettings.LoginsSettings.Find(
                    PostOfficeType.Value, item.LoginName);
        }

        private void SaveDefaultLogin()
        {
            // Selections made during initialization or rebinding are not persisted.
            if (_isInitialization) return;
            List<DefaultPostOfficeLogin> defaultLogin = _appSettings.DefaultPostOfficeLogins;
            DefaultPostOfficeLogin item = defaultLogin.FirstOrDefault(x => x.PoType == PostOfficeType);
            if (!PostOfficeType.HasValue)
            {
                return;
            }
            // More than one login means "(All)" is selected, so the stored default for this post
            // office is removed. Next time GetDefaultLogin falls back to the first entry.
            if (PostOfficeLogins.Count > 1)
            {
                defaultLogin.Remove(item);
            }
            else if (item != null)
            {
                item.LoginName = PostOfficeLogins.First().Name;
            }
            else
            {
                defaultLogin.Add(new DefaultPostOfficeLogin()
                {
                    PoType = PostOfficeType.Value,
                    LoginName = PostOfficeLogins.First().Name
                });
            }
            // The edited list is assigned back and saved immediately on every user change.
            _appSettings.DefaultPostOfficeLogins = defaultLogin;
            _appSettings.Save();
        }
    }

    
}
