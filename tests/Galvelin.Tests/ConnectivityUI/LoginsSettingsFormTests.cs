/*
 * The tests drive the login screens through FormScript. The list form or the editor is shown
 * modally on its own UI thread, and each step waits for a form to become visible by its type name
 * before typing into fields or pressing buttons. After the dialog returns, the saved state is read
 * back from the settings file by a new repository. The settings folder is deleted before each test
 * and on dispose, and the Falcon payer and TPA licence code sets are filled from two JSON files
 * before every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galvelin.Connect;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.Settings.Storage.Providers;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Tests.CommonUI;
using Galvelin.Tests.Falcon;
using Falcon;
using Xunit;

namespace Galvelin.Tests.ConnectivityUI
{
    /// <summary>
    /// The connectivity login screens (J17): LoginsSettingsForm over the connectivity settings file
    /// with EditLoginForm for each login. Each test starts from no settings file.
    /// </summary>
    [Collection(DialogDriver.Collection)]
    public class LoginsSettingsFormTests : IDisposable
    {
        /// <summary>
        /// The same process-wide folder the settings file repository writes to.
        /// </summary>
        private readonly string _folder = new CustomFileStorageProvider().PublicAppDirectory;

        public LoginsSettingsFormTests()
        {
            // Removes any settings file left in the folder, so each test starts with no logins
            // unless it seeds some.
            Dispose();
            // The licence box checks the licences against the payer and TPA code sets Falcon keeps.
            FalconStandIn.FillCodeSets(new[] { CodeTypeEnum.PayerLicense, CodeTypeEnum.TpaLicense }, "DC8.json", "DC12.json");
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A new repository reads only what the forms actually wrote to the file.
        /// </summary>
        private static IConnectivitySettings ReadSettings()
        {
            var repository = new ConnectivitySettingsFileRepository();
            repository.ReadFromRepository();
            return repository.ConnectivitySettings;
        }

        /// <summary>
        /// Returns null while the list form is hidden or closed, so steps can wait on it opening or
        /// closing.
        /// </summary>
        private static Form Logins() => FormScript.Shown("LoginsSettingsForm");

        private static Form Editor() => FormScript.Shown("EditLoginForm");

        /// <summary>
        /// Focuses the grid row whose LoginName matches, then clicks the link, which acts on the
        /// focused row.
        /// </summary>
        private static void OpenLogin(string linkName, string loginName)
        {
            var grid = (GridView)Logins().Find<GridControl>("grdLogins").MainView;
            // Rows are walked until GetRow returns null. If several rows match, the last one is
            // focused.
            for (var row = 0; grid.GetRow(row) != null; row++)
            {
                if ((string)grid.GetRowCellValue(row, "LoginName") == loginName)
                    grid.FocusedRowHandle = row;
            }

            // If no row matched, focus stays where it was and this assert fails before the link
            // acts on the wrong login.
            Assert.Equal(loginName, grid.GetRowCellValue(grid.FocusedRowHandle, "LoginName"));
            Logins().ClickLink(linkName);
        }

        [Fact]
        public void AddsEditsAndDeletesLoginsAndSavesThemToTheConnectivitySettings()
        {
            // Two logins are saved to the file before the form opens. The form reads them from
            // there.
            var stored = new ConnectivitySettingsFileRepository();
            stored.ReadFromRepository();
            var logins = stored.ConnectivitySettings.LoginsSettings;
            logins.Add(logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.Doh, "clinic", "s3cret").SetLicenses("MF1"));
            logins.Add(logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.Uat, "old", "gone").SetLicenses("MF9"));
            stored.SaveToRepository();
            string refusedNameError = null;
            // Starts as OK and is set inside a step, so the later assert for None fails if that
            // step never ran.
            var refusedResult = DialogResult.OK;

            // The steps add "branch", try a rename to blank that is refused, change clinic's
            // password, delete "old" and confirm, and then save the list.
            var result = FormScript.Run(LoginsSettingsForm.ShowLoginsFromFileRepository,
                new FormStep(() => Logins() != null, () => Logins().ClickLink("lblAddNewLogin")),
                new FormStep(() => Editor() != null, () =>
                {
                    // The environment is chosen through its display text in the lookup.
                    Editor().Find<LookUpEdit>("cbPostOfficeType").Text = PostOfficeEnvironmentTypeEnum.DohSandbox.ToPostOfficeEnvironmentTypeAsString();
                    Editor().Find<TextEdit>("tbLoginName").Text = "branch";
                    Editor().Find<TextEdit>("tbLoginPassword").Text = "pw2";
                    Editor().Find<MemoEdit>("meLicenses").Text = "MF2, MF3";
                    Editor().Press("btnSave");
                }),
                // An edit that empties the name is refused, the editor staying open, and leaves the
                // login as it was. (Mono drops a form from OpenForms once its DialogResult is set,
                // even when it is set back to None, so the editor is kept at hand.)
                new FormStep(() => Editor() == null, () => OpenLogin("lblEditLogin", "clinic")),
                new FormStep(() => Editor() != null, () =>
                {
                    var editor = Editor();
                    editor.Find<TextEdit>("tbLoginName").Text = " ";
                    editor.Press("btnSave");
                    // If the editor is no longer visible, Abort is recorded so the assert for None
                    // fails.
                    refusedResult = editor.Visible ? editor.DialogResult : DialogResult.Abort;
                    refusedNameError = editor.Find<TextEdit>("tbLoginName").ErrorText;
                    // Closing after the refusal leaves the stored login unchanged, and the next
                    // step checks this.
                    editor.Press("btnClose");
                }),
                new FormStep(() => Editor() == null, () => OpenLogin("lblEditLogin", "clinic")),
                new FormStep(() => Editor() != null, () =>
                {
                    // The name is still "clinic", so the blank name from the refused edit was not
                    // stored.
                    Assert.Equal("clinic", Editor().Find<TextEdit>("tbLoginName").Text);
                    Editor().Find<TextEdit>("tbLoginPassword").Text = "n3w";
                    Editor().Press("btnSave");
                }),
                new FormStep(() => Editor() == null, () => OpenLogin("lblDeleteLogin", "old")),
                new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () => FormScript.Shown("MessageDialogForm").Press("buttonYes")),
                new FormStep(() => FormScript.Shown("MessageDialogForm") == null, () => Logins().Press("btnSave")));

            // Pressing the list form's Save button makes the call return OK.
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(DialogResult.None, refusedResult);
            Assert.Equal("May not be empty", refusedNameError);

            var saved = ReadSettings().LoginsSettings;
            // "old" is gone and "branch" has been added. The names are sorted so the assert does
            // not depend on grid order.
            Assert.Equal(new[] { "branch", "clinic" }, saved.Logins.Select(x => x.Name).OrderBy(x => x));
            var clinic = saved.Find(PostOfficeEnvironmentTypeEnum.Doh, "clinic");
            Assert.Equal("n3w", clinic.Password);
            // Changing only the password keeps the licences that were stored.
            Assert.Equal(new[] { "MF1" }, clinic.Licenses);
            var branch = saved.Find(PostOfficeEnvironmentTypeEnum.DohSandbox, "branch");
            Assert.Equal("pw2", branch.Password);
            Assert.Equal(new[] { "MF2", "MF3" }, branch.Licenses);
        }

        [Fact]
        public void DeleteWithNoLoginSelectedDoesNothing()
        {
            // With no logins there is no focused row, so delete shows no confirmation, and saving
            // still returns OK with an empty list.
            var result = FormScript.Run(LoginsSettingsForm.ShowLoginsFromFileRepository,
                new FormStep(() => Logins() != null, () =>
                {
                    Logins().ClickLink("lblDeleteLogin");
                    Logins().Press("btnSave");
                }));

            Assert.Equal(DialogResult.OK, result);
            Assert.Empty(ReadSettings().LoginsSettings.Logins);
        }

        [Fact]
        public void EditingALoginThroughTheModelReplacesItInTheConnectivitySettings()
        {
            // The model writes through to the settings file, so the editor opens on a login that
            // is already stored.
            var model = new FileRepositoryModel(new ConnectivitySettingsFileRepository());
            var login = model.GetLoginsSettings().CreateNewLogin(PostOfficeEnvironmentTypeEnum.Doh, "clinic", "s3cret").SetLicenses("MF1");
            model.Save(login);

            var result = FormScript.Run(() => EditLoginForm.ShowEditLoginMode(login, model),
                new FormStep(() => Editor() != null, () =>
                {
                    Editor().Find<TextEdit>("tbLoginPassword").Text = "n3w";
                    // "MF1; MF4" splits into "MF1" and "MF4".
                    Editor().Find<MemoEdit>("meLicenses").Text = "MF1; MF4";
                    Editor().Press("btnSave");
                }));

            Assert.Equal(DialogResult.OK, result);
            // Exactly one login remains, so the edit replaced the stored one instead of adding
            // another.
            var saved = Assert.Single(ReadSettings().LoginsSettings.Logins);
            Assert.Equal("clinic", saved.Name);
            Assert.Equal("n3w", saved.Password);
            Assert.Equal(new[] { "MF1", "MF4" }, saved.Licenses);
        }

        [Fact]
        public void ARefusedSaveKeepsTheEditorOpenWithItsInput()
        {
            var model = new FileRepositoryModel(new ConnectivitySettingsFileRepository());
            var logins = model.GetLoginsSettings();
            model.Save(logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.Doh, "clinic", "s3cret").SetLicenses("MF1"));
            var branch = logins.CreateNewLogin(PostOfficeEnvironmentTypeEnum.Doh, "branch", "pw2").SetLicenses("MF2");
            // Two DOH logins, so renaming "branch" to "clinic" would duplicate a type and name
            // pair.
            model.Save(branch);
            string nameAfterRefusal = null;

            // Renamed to a login of the same environment: the duplicate is refused with a message.
            var result = FormScript.Run(() => EditLoginForm.ShowEditLoginMode(branch, model),
                new FormStep(() => Editor() != null, () =>
                {
                    Editor().Find<TextEdit>("tbLoginName").Text = "clinic";
                    Editor().Press("btnSave");
                }),
                new FormStep(() => FormScript.Shown("MessageDialogForm") != null, () => FormScript.Shown("MessageDialogForm").Press("buttonOk")),
                new FormStep(() => FormScript.Shown("MessageDialogForm") == null, () =>
                {
                    nameAfterRefusal = Editor().Find<TextEdit>("tbLoginName").Text;
                    Editor().Press("btnClose");
                }));

            // After the refusal the editor still shows the typed name. Closing returns Cancel, and
            // the file keeps both logins as they were.
            Assert.Equal("clinic", nameAfterRefusal);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(new[] { "branch", "clinic" }, ReadSettings().LoginsSettings.Logins.Select(x => x.Name).OrderBy(x => x));
        }
    }
}
