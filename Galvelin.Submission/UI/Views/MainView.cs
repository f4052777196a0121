/*
 * Runs the main screen of a submission tool. The user picks an Excel file through a dialog or by
 * drag-and-drop, chooses validation rules and a transaction type, then generates and uploads
 * transactions. The view raises events such as file selected, generate, upload and link clicks,
 * and a presenter answers by calling its public setters and Show methods, which fill the combos,
 * load statistics and open modal forms. ExcelFileName, the two combo selections and the visibility
 * of three report links are the state these paths share, and RepositionLinks ties the
 * output-folder link's position to those links. The load handler and a daily timer both run
 * UpdaterStartHandler, which starts an automatic update check only while the updater is idle.
 */
using Galvelin.Common;
using Galvelin.Common.Entities;
using Galvelin.Common.Repositories.Db;
using Galvelin.Common.Services;
using Galvelin.Common.Templates;
using Galvelin.Common.UI.WinForms;
using Galvelin.Common.UI.WinForms.Extensions;
using Galvelin.Common.UI.WinForms.Helpers;
using Galvelin.Connect;
using Galvelin.Connect.Transactions;
using Galvelin.Connectivity.Core.Connectors;
using Galvelin.Connectivity.Settings;
using Galvelin.Connectivity.UI.Forms;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Submission.AppSettings;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Enums;
using Galvelin.Submission.Exceptions;
using Galvelin.Submission.Extensions;
using Galvelin.Submission.Helper;
using Galvelin.Submission.Presenters;
using Galvelin.Submission.Repositories;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;
using Galvelin.Submission.UI.Controls;
using Galvelin.Submission.UI.Forms;
using Galvelin.Submission.UI.PostOfficeLogins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using wyDay.Controls;
using Galvelin.Connect.Obtatia;
using Galvelin.Submission.Services.Interfaces;
using DevExpress.XtraEditors.Styles;
using System.Windows.Forms.VisualStyles;
using System.Security.Cryptography.X509Certificates;
using Galvelin.Common.Licensing;

namespace Galvelin.Submission.UI.Views
{
    /// <summary>
    /// Main screen view. It raises events for the presenter and exposes setters the presenter
    /// drives. Nearly every member catches its own exceptions, logs them, and shows a generic error
    /// dialog, so callers get no exception back.
    /// </summary>
    public class MainView : UserControl, IMainView
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private LinkLabel linkOpenLogFolder;
        private LinkLabel linkOpenOutputFolder;
        private Button buttonSelectExcelFile;
        private Label textBlockExcelFile;
        private Button buttonGenerate;
        /// <summary>
        /// DataSource is replaced as a whole by UpdateTransactionTypes. TransactionType hard-casts
        /// the selection, so every item must be a ComboBoxTransactionTypeItem.
        /// </summary>
        private ComboBox comboBoxTransactionType;
        private Label labelTransactionType;
        /// <summary>
        /// The three report links below are moved onto one location in the constructor and are
        /// shown or hidden through the private Is...Visible setters.
        /// </summary>
        private LinkLabel linkValidationErrors;
        /// <summary>
        /// Read-only. It shows the chosen path and is written only where ExcelFileName is set from
        /// the dialog or a drop.
        /// </summary>
        private TextBox textBoxExcelFile;
        private GroupBox groupBoxFile;
        /// <summary>
        /// Initialize with a transaction type picks the layout, SetData fills the control and Clear
        /// empties it. Each is reached only through the methods of this view.
        /// </summary>
        private StatisticsControl statisticsControl;
        private LinkLabel linkValidationWarnings;
        private LinkLabel linkVerificationErrors;
        private Label labelPostOfficeType;
        /// <summary>
        /// Holds the post office logins that ShowUploadForm requires before uploading.
        /// UpdatePoLogins refreshes its environments.
        /// </summary>
        private PoLoginsControl poLogins;
        private Button buttonUpload;

        #endregion

        #region Events

        /// <summary>
        /// Raised at load and again from ValidationRulesChangedHandler, after the statistics are
        /// cleared and Upload is hidden.
        /// </summary>
        public event SubmissionVoidHandler UpdateComboBoxPostOfficeTypes;
        /// <summary>
        /// Raised only once, in LoadHandler, and always before the post office types are requested.
        /// </summary>
        public event SubmissionVoidHandler UpdateComboBoxValidationRules;
        /// <summary>
        /// Raised after a file is accepted from the dialog or a drop. ExcelFileName and the text
        /// box already hold the new path at that point.
        /// </summary>
        public event SubmissionVoidHandler SelectExcelFile;
        public event SubmissionVoidHandler OpenLogFolder;
        public event SubmissionVoidHandler OpenFolder;
        /// <summary>
        /// Its handler returns a Task that GenerateHandler shows behind a modal progress form. A
        /// null result skips the form.
        /// </summary>
        public event GenerationHandler Generate;
        /// <summary>
        /// Raised both by the Upload button and by OK on the successful-generation form.
        /// </summary>
        public event SubmissionVoidHandler Upload;
        /// <summary>
        /// The warnings link is also wired to LinkValidationErrorsHandler, so clicking either link
        /// raises this event.
        /// </summary>
        public event SubmissionVoidHandler LinkValidationErrorsClick;
        public event SubmissionVoidHandler LinkVerificationErrorsClick;
        /// <summary>
        /// Raised at the end of every UpdaterStartHandler call, whether or not an update check was
        /// started.
        /// </summary>
        public event SubmissionVoidHandler FalconStartUpdate;

        #endregion

        #region Properties

        /// <summary>
        /// Assigned from outside. While it is null, UpdaterStartHandler skips the update check but
        /// still raises FalconStartUpdate.
        /// </summary>
        public AutomaticUpdater AutomaticUpdater { get; set; }
        /// <summary>
        /// Write-only from outside. It is the fallback folder for the file dialog and is passed to
        /// the validation report form.
        /// </summary>
        public string LastOpenDirectory { private get; set; }
        public string OutputDirectory { get; set; }
        /// <summary>
        /// Set by the file dialog and by drag-and-drop. File.Exists returns false for a null or
        /// missing path, so RefreshControls and GenerateHandler treat that as no file.
        /// </summary>
        public string ExcelFileName { get; set; }

        /// <summary>
        /// Only toggles visibility. Unlike the report-link setters, it moves no link.
        /// </summary>
        public bool IsOpenOutputFolderLinkVisible
        {
            set => linkOpenOutputFolder.Visible = value;
        }

        /// <summary>
        /// Outside code can read the combo itself, but only InitializeComponent assigns it.
        /// PostOfficeType reads and writes its selected ComboBoxPostOfficeTypeItem.
        /// </summary>
        public ComboBox ComboBoxValidationRules { get; private set; }

        /// <summary>
        /// The getter consults the KSA setting first, so in that build any combo selection is
        /// ignored. The setter still writes to the combo, which is hidden there.
        /// </summary>
        public OrganizationType PostOfficeType
        {
            get
            {
                if(AppSettings.Settings.Default.IsKsaVersion) // HACK: set KSA post office type statically
                {
                    return OrganizationType.Ksa;
                }

                // Reached only outside the KSA build. The as-cast turns no selection, or an item
                // of any other type, into None.
                ComboBoxPostOfficeTypeItem comboBoxPostOfficeTypeItem = ComboBoxValidationRules.SelectedItem as ComboBoxPostOfficeTypeItem;
                if(comboBoxPostOfficeTypeItem != null)
                {
                    return comboBoxPostOfficeTypeItem.Type;
                }

                return OrganizationType.None;
            }
            // Selection depends on the repository returning an item that matches one already in
            // the rules list.
            set => ComboBoxValidationRules.SelectedItem = PostOfficeTypeItemRepository.GetItem(value);
        }

        /// <summary>
        /// Reads the selection of comboBoxTransactionType on every access. Nothing is cached, so
        /// callers always see the current combo state.
        /// </summary>
        public SubTransactionTypeEnum TransactionType
        {
            get
            {
                // In the designer the combo has no items, so None is returned before the cast is
                // attempted.
                if(this.IsDesignMode())
                {
                    return SubTransactionTypeEnum.None;
                }

                // Hard cast: the list must hold only ComboBoxTransactionTypeItem objects. A null
                // selection gives None.
                ComboBoxTransactionTypeItem item = (ComboBoxTransactionTypeItem) comboBoxTransactionType.SelectedItem;
                return item?.Type ?? SubTransactionTypeEnum.None;
            }
            set
            {
                comboBoxTransactionType.SelectedItem = TransactionTypeItemsRepository.GetItem(value);
                // Called directly because setting SelectedItem raises SelectedIndexChanged only
                // when the index actually changes. Without this call, Generate and the statistics
                // could go stale.
                UpdateTransactionType();
            }
        }

        /// <summary>
        /// Visible and Enabled are set separately. Hiding the button leaves its Enabled value as it
        /// was.
        /// </summary>
        public bool IsUploadVisible
        {
            set => buttonUpload.Visible = value;
        }

        /// <summary>
        /// Set from outside only. Nothing in this view sets Enabled except through this property.
        /// </summary>
        public bool IsUploadEnable
        {
            set => buttonUpload.Enabled = value;
        }

        /// <summary>
        /// The three private setters have no getter. Current visibility is read from the LinkLabel
        /// itself, which RepositionLinks does.
        /// </summary>
        private bool IsLinkVerificationErrorsVisible
        {
            set
            {
                linkVerificationErrors.Visible = value;
                // Each toggle moves the output-folder link relative to the link just changed. The
                // last setter called therefore decides where it sits.
                RepositionLinks(linkVerificationErrors);
            }
        }

        private bool IsLinkValidationErrorsVisible
        {
            set
            {
                linkValidationErrors.Visible = value;
                RepositionLinks(linkValidationErrors);
            }
        }

        private bool IsLinkValidationWarningsVisible
        {
            set
            {
                linkValidationWarnings.Visible = value;
                RepositionLinks(linkValidationWarnings);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so the update check can touch controls
        /// directly.
        /// </summary>
        readonly System.Windows.Forms.Timer _updateTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Construction completes even when a step fails, because the catch logs the error and
        /// shows a dialog instead of rethrowing.
        /// </summary>
        public MainView()
        {
            try
            {
                // Initialised before InitializeComponent so the catch below can already show a
                // dialog if building the controls fails.
                MessageDialog.Init(AppResourcesHelper.AppName, Submission.Resources.GlobalResources.GS);

                // Creates and positions all controls and wires their handlers. Every field used
                // below is null until this call returns.
                InitializeComponent();

                // All three report links share one spot. RepositionLinks then places the
                // output-folder link beside whichever was toggled last.
                linkValidationErrors.Location = linkVerificationErrors.Location;
                linkValidationWarnings.Location = linkVerificationErrors.Location;

                // The links are hidden in the order verification, errors, warnings, so warnings is
                // the last one applied. With all three at (518, 132), the output-folder link ends
                // at Left 518.
                IsLinkVerificationErrorsVisible = false;
                IsLinkValidationErrorsVisible = false;
                IsLinkValidationWarningsVisible = false;

                // Update every day
                TimeSpan timerInterval = new TimeSpan(1, 0, 0, 0); // d,h,m,s
                // One day is 86,400,000 ms, which fits the int interval (limit about 2,147,483,647
                // ms, roughly 24.8 days).
                _updateTimer.Interval = (int)timerInterval.TotalMilliseconds;
                // Tick is attached before Start, so the first tick, one interval after
                // construction, already reaches the handler.
                _updateTimer.Tick += AutomaticUpdaterTimerTickHandler;
                _updateTimer.Start();
            }
        catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Attached to the control's Load event in InitializeComponent. It runs once, when the
        /// control is first shown, after the constructor has built the layout.
        /// </summary>
        private void LoadHandler(object sender, EventArgs e)
        {
            try
            {
                // ParentForm is null while the control is not hosted in a form. The title is then
                // left alone.
                if(ParentForm != null)
                {
                    ParentForm.Text = AppResourcesHelper.AppName;
                }

                // The resource texts replace the captions set in InitializeComponent.
                groupBoxFile.Text = AppResourcesHelper.GroupBoxFileName;
                labelTransactionType.Text = AppResourcesHelper.LabelTransactionTypeName;

                // Rules are filled before post office types are requested.
                // ValidationRulesChangedHandler keeps the same order.
                UpdateComboBoxValidationRules?.Invoke();
                UpdateComboBoxPostOfficeTypes?.Invoke();

                // Hides both the rules label and combo, then shifts the layout by the height of
                // the row they occupied.
                if(AppSettings.Settings.Default.IsKsaVersion)
                {
                    labelPostOfficeType.Visible = false;
                    ComboBoxValidationRules.Visible = false;

                    // The hidden rules row is 27 px tall. The group box loses it, and the
                    // statistics move up 27 and grow 27, so their bottom edge stays put. Example:
                    // y 197 and height 271 become y 170 and height 298, and the bottom stays at
                    // 468.
                    groupBoxFile.Size -= new Size(0, 27);

                    // The KSA build has no rules selection, so the statistics layout is fixed to
                    // KSA encounters here.
                    statisticsControl.Initialize(SubTransactionTypeEnum.KsaEncounterSubmission);

                    Point loc = statisticsControl.Location;
                    statisticsControl.Location = new Point(loc.X, loc.Y - 27);
                    statisticsControl.Size += new Size(0, 27);
                }

                // Sets the combos' Enabled state from whatever ExcelFileName already holds before
                // the first selection, for example a value set from outside.
                RefreshControls();
                // The first update check runs at load. Later checks come from the daily timer.
                UpdaterStartHandler();
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Attached to the '...' button.
        /// </summary>
        private void SelectExcelFileHandler(object sender, EventArgs e)
        {
            try
            {
                // Links are hidden before the dialog opens, so they stay hidden even if the user
                // cancels.
                IsLinkVerificationErrorsVisible = false;
                IsLinkValidationErrorsVisible = false;
                IsLinkValidationWarningsVisible = false;

                // The dialog is disposed when the using block ends, including on the early return
                // after a cancel.
                using(OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    // A remembered file that still exists reopens in its folder with the file
                    // preselected. Otherwise the last opened folder is used.
                    if(File.Exists(ExcelFileName))
                    {
                        openFileDialog.InitialDirectory = Path.GetDirectoryName(ExcelFileName);
                        openFileDialog.FileName = Path.GetFileName(ExcelFileName);
                    }
                    else
                    {
                        openFileDialog.InitialDirectory = LastOpenDirectory;
                    }

                    openFileDialog.Title = AppSettings.Settings.Default.IsKsaVersion
                        ? KsaGuiResources.SelectFileDialogTitle
                        : HaadGuiResources.SelectFileDialogTitle;
                    // With CheckFileExists set, the dialog itself rejects a path that does not
                    // exist, so OK comes back only with an existing file.
                    openFileDialog.Filter = GlobalResources.SelectFileFilter;
                    openFileDialog.ValidateNames = true;
                    openFileDialog.CheckFileExists = true;

                    if(openFileDialog.ShowDialog(this) != DialogResult.OK)
                    {
                        // Cancelling keeps the previous file name and statistics.
                        return;
                    }

                    // A selected file replaces the previous name even when it is the same path.
                    // The presenter is notified again in either case.
                    ExcelFileName = openFileDialog.FileName;

                    textBoxExcelFile.Text = ExcelFileName;

                    // The presenter reads ExcelFileName, so it must be set before this event is
                    // raised.
                    SelectExcelFile?.Invoke();

                    // Refreshed after the presenter runs, so the combos reflect the file that was
                    // just chosen.
                    RefreshControls();
                }
            }
            catch(SubmissionException exception)
            {
                LoggingService.Log.Error(exception.ToString());
                // SubmissionException carries a user-facing message. Every other exception gets
                // the generic dialog.
                MessageDialog.ShowErrorMessage(exception.Message, "Unexpected Error");
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Runs on SelectedIndexChanged of ComboBoxValidationRules, which the designer wires.
        /// </summary>
        private void ValidationRulesChangedHandler(object sender, EventArgs e)
        {
            try
            {
                // Statistics and Upload belong to the previous rules choice, so both are reset
                // before the post office types are reloaded.
                StatisticClear();
                IsUploadVisible = false;
                // The presenter's answer to this event may refill the transaction types, which
                // raises that combo's own change handler.
                UpdateComboBoxPostOfficeTypes?.Invoke();
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Runs on every SelectedIndexChanged of the transaction combo. It clears what belonged to
        /// the previous type: statistics, Upload, two report links and the output-folder link.
        /// </summary>
        private void TransactionTypeChangedHandler(object sender, EventArgs e)
        {
            try
            {
                StatisticClear();
                IsUploadVisible = false; // NOTE: Fix issue that if change Tr type to Claim then it appears not visible but Enabled 
                // Called after the clear, so Initialize lays out an empty control for the new type
                // and Generate is re-evaluated.
                UpdateTransactionType();
                // The warnings link is not changed here. Only the errors and verification links
                // are hidden.
                IsLinkValidationErrorsVisible = false;
                IsLinkVerificationErrorsVisible = false;
                // Set on the control directly, so the output-folder link is hidden without being
                // repositioned.
                linkOpenOutputFolder.Visible = false;
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Attached to the Generate button, which UpdateTransactionType enables only when both a
        /// post office and a transaction type are chosen.
        /// </summary>
        private void GenerateHandler(object sender, EventArgs e)
        {
            try
            {
                IsLinkVerificationErrorsVisible = false;
                IsLinkValidationErrorsVisible = false;
                IsLinkValidationWarningsVisible = false;
                // Checked again at click time because the file may have been moved or deleted
                // since it was selected.
                if(!File.Exists(ExcelFileName))
                {
                    MessageDialog.ShowErrorMessage(GlobalResources.PleaseSpecifyExcelFileToGenerate, "Error");
                    return;
                }

                // With no subscriber, or a subscriber that returns no task, nothing is shown.
                Task generationTask = Generate?.Invoke();
                if(generationTask != null)
                {
                    // The progress form receives the task and is disposed once its dialog closes.
                    using(ProgressPanelForm progressPanelForm =
                        new ProgressPanelForm(generationTask))
                    {
                        // Modal while the generation task runs, so the view cannot be used until
                        // it finishes.
                        progressPanelForm.ShowDialog();
                    }
                }
            }
            catch(SubmissionException submissionException)
            {
                // The exception's own message is shown. This branch writes nothing to the log.
                MessageDialog.ShowErrorMessage(submissionException.Message, "Error");
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// The same Upload event is raised from ShowSuccessfulMessage when the user confirms there.
        /// </summary>
        private void UploadHandler(object sender, EventArgs e)
        {
            try
            {
                Upload?.Invoke();
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Wired to both the validation-errors link and the validation-warnings link.
        /// </summary>
        private void LinkValidationErrorsHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkValidationErrorsClick?.Invoke();
            }
            catch(Exception exception)
            {
                // In these link handlers, the dialog call comes before the log call.
                MessageDialog.ShowUnexpectedErrorMessage(null);
                LoggingService.Log.Error(exception.ToString());
            }
        }

        private void LinkVerificationErrorsHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkVerificationErrorsClick?.Invoke();
            }
            catch(Exception exception)
            {
                MessageDialog.ShowUnexpectedErrorMessage(null);
                LoggingService.Log.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Only raises the event. Opening the folder is left to the subscriber.
        /// </summary>
        private void LinkOpenLogFolderHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                OpenLogFolder?.Invoke();
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        private void LinkOpenFolderHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                OpenFolder?.Invoke();
            }
            catch(Exception ex)
            {
                LoggingService.Log.Error(ex.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Attached to the daily timer. Each tick repeats the same check that LoadHandler runs at
        /// startup.
        /// </summary>
        private void AutomaticUpdaterTimerTickHandler(object sender, EventArgs e)
        {
            try
            {
                UpdaterStartHandler();
            }
            catch(Exception exception)
            {
                MessageDialog.ShowUnexpectedErrorMessage(null);
                LoggingService.Log.Error(exception.ToString());
            }
        }

        /// <summary>
        /// Runs repeatedly while a drag moves over the control. Drops are accepted because
        /// AllowDrop is set in InitializeComponent.
        /// </summary>
        private void DragOverHandler(object sender, DragEventArgs e)
        {
            try
            {
                string fileName = GetDragAndDropFileName(e);
                // Only a single file with an Excel extension accepts the drop as a copy. Anything
                // else shows the no-drop cursor.
                if(!fileName.IsNullOrEmpty())
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Takes the same steps as the dialog path: the name is stored and shown, SelectExcelFile
        /// is raised, then the combos are refreshed.
        /// </summary>
        private void DragDropHandler(object sender, DragEventArgs e)
        {
            try
            {
                // The same single-file and extension rule is applied again on drop.
                string fileName = GetDragAndDropFileName(e);
                if(!fileName.IsNullOrEmpty())
                {
                    ExcelFileName = fileName;
                    textBoxExcelFile.Text = ExcelFileName;

                    // Activates the parent form so the window takes focus after a drop from
                    // another window.
                    ParentForm?.Activate();

                    // Raised only after ExcelFileName holds the dropped path, since the presenter
                    // reads it.
                    SelectExcelFile?.Invoke();

                    RefreshControls();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to the logins control, which keeps its own list of environments.
        /// </summary>
        public void UpdatePoLogins()
        {
            try
            {
                poLogins.UpdateEnvironments();
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Refills the transaction combo for the current post office. licenseService is passed only
        /// to the DOH and OBTATIA lists.
        /// </summary>
        public void UpdateTransactionTypes(IAppSettings appSettings, ILicenseService licenseService)
        {
            try
            {
                IsLinkValidationErrorsVisible = false;
                // The warnings link is not hidden here.
                IsLinkVerificationErrorsVisible = false;

                // Order matters. No post office gives the empty list before the KSA check. DOH is
                // tested next, and anything else gets the OBTATIA list.
                if(PostOfficeType == OrganizationType.None)
                {
                    // Assigning DataSource raises SelectedIndexChanged, which runs
                    // TransactionTypeChangedHandler and clears the statistics.
                    comboBoxTransactionType.DataSource = TransactionTypeItemsRepository.GetEmptyItems();
                }
                else if(appSettings.IsKsaVersion)
                {
                    // This branch tests the appSettings argument, while the PostOfficeType getter
                    // tests AppSettings.Settings.Default for the same KSA decision.
                    comboBoxTransactionType.DataSource = TransactionTypeItemsRepository.GetKsaItems();
                }
                else if(PostOfficeType == OrganizationType.Doh)
                {
                    comboBoxTransactionType.DataSource = TransactionTypeItemsRepository.GetDohItems(licenseService);
                }
                else
                {
                    comboBoxTransactionType.DataSource = TransactionTypeItemsRepository.GetObtatiaItems(licenseService);
                }

                // Index 0 on an empty list throws, so every list returned above must hold at least
                // one item.
                comboBoxTransactionType.SelectedIndex = 0;
                // DisplayMember is set after the selection, so each item is shown by its Name
                // property.
                comboBoxTransactionType.DisplayMember = nameof(ComboBoxTransactionTypeItem.Name);
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Called before any change of rules or transaction type, so old figures never stay beside
        /// a new selection.
        /// </summary>
        public void StatisticClear()
        {
            try
            {
                statisticsControl.Clear();
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Both arguments are passed straight to statisticsControl.SetData. Their shape is defined
        /// by that control.
        /// </summary>
        public void StatisticSetData(object fileData, object summaryData)
        {
            try
            {
                statisticsControl.SetData(fileData, summaryData);
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Unlike the other public members, this one has no catch, so an exception from the dialog
        /// reaches the caller.
        /// </summary>
        public void ShowErrorMessage(string message)
        {
            MessageDialog.ShowErrorMessage(message, "Error");
        }

        public void ShowUnableToRecognizeTransactionTypeForm(ILicenseService licenseService)
        {
            try
            {
                using(UnableToRecognizeTransactionTypeForm form = new UnableToRecognizeTransactionTypeForm())
                {
                    // ShowDialog blocks until the form is closed, so the type is reset only
                    // afterwards.
                    form.ShowDialog();
                    // After an unrecognised file, the type resets to None. The setter then
                    // disables Generate.
                    TransactionType = SubTransactionTypeEnum.None;
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// errorsManager goes to the report form. With isShowQuestion, the user is asked first, and
        /// answering No leaves only the link.
        /// </summary>
        public void ShowVerificationReport(
            IVerificationErrorsRepository errorsManager, bool isShowQuestion = false)
        {
            try
            {
                // The link is shown before the question, so the report stays reachable from the
                // link even if the user answers No.
                IsLinkVerificationErrorsVisible = true
                    ;
                // Without isShowQuestion, the report opens straight away.
                if(isShowQuestion &&
                    MessageDialog.ShowErrorQuestionMessage(
                        "Errors are found in the selected Excel file.\r\nDo you want to review them?",
                        "Verification Failed") != DialogResult.Yes)
                {
                    return;
                }

                using(VerificationFileReportForm form = new VerificationFileReportForm(errorsManager))
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Works like ShowVerificationReport but with the validation-errors link and form.
        /// </summary>
        public void ShowValidationReport(
            IList<UploadValidationErrorMessage> result, bool isShowQuestion = false)
        {
            try
            {
                // Shown before the question for the same reason as the verification link.
                IsLinkValidationErrorsVisible = true;

                if(isShowQuestion &&
                    MessageDialog.ShowErrorQuestionMessage(
                        "Validation errors are found in the selected Excel file.\r\nDo you want to review them?",
                        "Validation Failed") != DialogResult.Yes)
                {
                    return;
                }

                // The current post office type is converted to the environment enum the form
                // takes. LastOpenDirectory is passed along with the results.
                using(
                    ValidationReportForm form = new ValidationReportForm(
                        PostOfficeType.ToPostOfficeEnvironmentTypeEnum(), result, null, LastOpenDirectory,
                        GlobalResources.GS))
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Both handlers and the upload flag are passed into the success form, which decides what
        /// to offer. The warnings handler also controls the warnings link here.
        /// </summary>
        public void ShowSuccessfulMessage(bool isMessageSingularForm,
                                          SubmissionVoidHandler openOutputFolderHandler,
                                          IAppSettings appSettings, bool isUploadButtonEnable,
                                          SubmissionVoidHandler validationWarningsHandler = null)
        {
            try
            {
                // The warnings link appears only when the presenter supplies a handler for
                // warnings.
                if(validationWarningsHandler != null)
                {
                    IsLinkValidationWarningsVisible = true;
                }

                using(SuccessfulGenerationForm form =
                    new SuccessfulGenerationForm(TransactionType, appSettings,
                                                 isUploadButtonEnable, isMessageSingularForm,
                                                 openOutputFolderHandler, validationWarningsHandler))
                {

                    // OK from this form means the user chose to upload. It raises the same Upload
                    // event as the Upload button.
                    if(form.ShowDialog() == DialogResult.OK)
                    {
                        Upload?.Invoke();
                    }
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Opens the credentials form modally. Nothing from it is read back here.
        /// </summary>
        public void PostOfficeLoginShow()
        {
            try
            {
                using(GMViewAllCredentials form = new GMViewAllCredentials())
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Opens the settings form modally. Nothing from it is read back here.
        /// </summary>
        public void SettingsShow()
        {
            try
            {
                using(SettingsForm form = new SettingsForm())
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Passes the guide resource string, chosen by the KSA setting, to Process.Start. A failure
        /// to open it is logged and reported.
        /// </summary>
        public void UserGuideShow()
        {
            try
            {
                Process.Start(AppSettings.Settings.Default.IsKsaVersion
                                  ? KsaGuiResources.UserGuideLink
                                  : HaadGuiResources.UserGuideLink);
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// The connection-string check runs before the form is built, so a missing setting never
        /// opens the form.
        /// </summary>
        public void ShowFindClaimSubmission()
        {
            try
            {
                // True here means the named connection string is missing or blank.
                if(CheckConnectionString())
                {
                    MessageDialog.ShowErrorMessage(
                        "Connection string with name 'HealthFortressDbConnectionString' is not found. Please specify the connection string in the config file.",
                        "Error");
                    return;
                }

                using(FindClaimSubmissionForm form = new FindClaimSubmissionForm())
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Same guard and flow as ShowFindClaimSubmission, for the amounts report form.
        /// </summary>
        public void ShowDispensedClaimedAmountsReport()
        {
            try
            {
                if(CheckConnectionString())
                {
                    MessageDialog.ShowErrorMessage(
                    "Connection string with name 'HealthFortressDbConnectionString' is not found. Please specify the connection string in the config file.",
                    "Error");
                    return;
                }
                using(DispensedClaimedAmountsReportForm form = new DispensedClaimedAmountsReportForm())
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Called after load, after each file selection and after each drop.
        /// </summary>
        public void RefreshControls()
        {
            try
            {
                // Both combos are enabled only while the file exists at the moment of the call. A
                // file deleted later disables them on the next refresh.
                bool fileExists = File.Exists(ExcelFileName);
                ComboBoxValidationRules.Enabled = fileExists;
                comboBoxTransactionType.Enabled = fileExists;
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        /// <summary>
        /// Reads the logins from poLogins at call time, so logins changed since load are the ones
        /// used.
        /// </summary>
        public void ShowUploadForm(IPostOfficeConnector connector, IList<PostOfficeTransaction> transactions)
        {
            try
            {
                IList<Connectivity.Common.Entities.PostOfficeLogin> postOfficeLogins =
                        poLogins.PostOfficeLogins;
                // A null or empty login list stops the upload before the form is built.
                if(postOfficeLogins.IsNullOrEmpty())
                {
                    MessageDialog.ShowWarningMessage("To upload transactions, a login to Post Office must be provided.\nGo to menu Tools > Post Office Login.", "Upload Failed");
                    return;
                }
                using(
                    UploadTransactionsForm form = new UploadTransactionsForm(
                        connector, transactions, postOfficeLogins, null, GlobalResources.GS))
                {
                    form.ShowDialog();
                }
            }
            catch(Exception exception)
            {
                LoggingService.Log.Error(exception.ToString());
                MessageDialog.ShowUnexpectedErrorMessage(null);
            }
        }

        #endregion

        #region Utilites

        /// <summary>
        /// Shared by the TransactionType setter and TransactionTypeChangedHandler. Both properties
        /// are re-read from the combos on each use.
        /// </summary>
        private void UpdateTransactionType()
        {
            // None leaves the previous statistics layout in place.
            if(TransactionType != SubTransactionTypeEnum.None)
            {
                statisticsControl.Initialize(TransactionType);
            }

            // Generate needs both a post office and a transaction type.
            buttonGenerate.Enabled = (PostOfficeType != OrganizationType.None) && (TransactionType != SubTransactionTypeEnum.None);
        }

        /// <summary>
        /// Returns a path only for a FileDrop payload of one file with an Excel extension. Any
        /// other payload returns null.
        /// </summary>
        private string GetDragAndDropFileName(DragEventArgs e)
        {
            // FileDrop data is an array of paths. autoConvert allows compatible formats to be
            // converted.
            if(e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The string key is the same value as DataFormats.FileDrop, and the payload is
                // cast to a string array of paths.
                string[] files = (string[])e.Data.GetData("FileDrop", true);
                // Dropping several files is rejected outright rather than picking one of them.
                if(files.Length > 1)
                {
                    return null;
                }

                // Reached only when the array has at most one entry.
                string file = files[0];
                // Extensions are compared case-insensitively against the two Excel extensions.
                if(file.EndsWith(GlobalResources.ExtensionExcel0, StringComparison.CurrentCultureIgnoreCase) ||
                   file.EndsWith(GlobalResources.ExtensionExcel1, StringComparison.CurrentCultureIgnoreCase)
                )
                {
                    return file;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up the named connection for SQL Server through a new manager on each call.
        /// </summary>
        private bool CheckConnectionString()
        {
            // Returns true when the string is unusable, so callers show the error on true.
            BaseConnectionStringManager baseConnectionStringManager = new BaseConnectionStringManager();
            DbConnectionDetails connectionStringDetails = baseConnectionStringManager.GetConnectionDetailsByName("HealthFortressDbConnectionString", DatabaseType.MSSql);

            return string.IsNullOrWhiteSpace(connectionStringDetails.ConnectionString);
        }

        /// <summary>
        /// previews is the link just toggled. A null argument leaves the output-folder link where
        /// it is.
        /// </summary>
        private void RepositionLinks(Control previews)
        {
            if(previews == null)
            {
                return;
            }

            // Visible: the output-folder link starts 27 px right of the given link. Hidden: it
            // takes that link's place. Example: at Left 518 with width 117, Right is 635, so the
            // output link moves to 662.
            linkOpenOutputFolder.Left = previews.Visible ? previews.Right + 27 : previews.Left;
        }

        /// <summary>
        /// Called from LoadHandler and from every timer tick, always on the UI thread.
        /// </summary>
        private void UpdaterStartHandler()
        {
            // Proxy settings are read on every call, even when no check is started.
            IProxySettings proxySettings = ProxySettingsHelper.GetSettings();

            // A check starts only while the updater is idle and not closing for install.
            if(AutomaticUpdater != null && !AutomaticUpdater.ClosingForInstall
                && AutomaticUpdater.UpdateStepOn == UpdateStepOn.Nothing) // для предотвращения запуска обновления пока установлена версия
            {
                // Only a manual proxy changes the updater's command line.
                if(proxySettings.IsManualProxySettings)
                {
                    // The manual proxy address, port and credentials go to wyUpdate on its command
                    // line. Without a manual proxy, any previously set command line is left
                    // unchanged.
                    string commandLine = string.Format("-proxy:\"{0}:{1}/\"", proxySettings.ManualSettings.Address,
                                                       proxySettings.ManualSettings.Port); // указываем прокси
                    commandLine += string.Format(" /proxyu:\"{0}\" /proxyp:\"{1}\"",
                                                 proxySettings.ManualSettings.UserName,
                                                 proxySettings.ManualSettings.Password); //  указываем имя и пароль
                    // The command line is stored on the updater and used by the check started just
                    // below.
                    AutomaticUpdater.wyUpdateCommandline = commandLine;
                }

                // Starts a check at once instead of waiting for the updater's own schedule.
                AutomaticUpdater.ForceCheckForUpdate();
                // Made visible only after a check has actually been started.
                AutomaticUpdater.Visible = true;
            }

            // Raised on every call, whether or not the updater check ran.
            FalconStartUpdate?.Invoke();
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true. Controls added to Controls are
            // handled by the base Dispose.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            // Always called, so the base class can release its own resources even when components
            // is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and attaches the handlers. The view's Load, DragDrop and
        /// DragOver handlers are attached last, and the warnings link shares
        /// LinkValidationErrorsHandler with the errors link.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkOpenLogFolder = new System.Windows.Forms.LinkLabel();
            this.linkOpenOutputFolder = new System.Windows.Forms.LinkLabel();
            this.buttonSelectExcelFile = new System.Windows.Forms.Button();
            this.textBlockExcelFile = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.comboBoxTransactionType = new System.Windows.Forms.ComboBox();
            this.labelTransactionType = new System.Windows.Forms.Label();
            this.linkValidationErrors = new System.Windows.Forms.LinkLabel();
            this.textBoxExcelFile = new System.Windows.Forms.TextBox();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.labelPostOfficeType = new System.Windows.Forms.Label();
            this.ComboBoxValidationRules = new System.Windows.Forms.ComboBox();
            this.linkValidationWarnings = new System.Windows.Forms.LinkLabel();
            this.linkVerificationErrors = new System.Windows.Forms.LinkLabel();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.poLogins = new Galvelin.Submission.UI.Controls.PoLoginsControl();
            this.statisticsControl = new Galvelin.Submission.UI.Controls.StatisticsControl();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkOpenLogFolder
            // 
            this.linkOpenLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkOpenLogFolder.AutoSize = true;
            this.linkOpenLogFolder.Location = new System.Drawing.Point(16, 484);
            this.linkOpenLogFolder.Margin = new System.Windows.Forms.Padding(16, 0, 3, 24);
            this.linkOpenLogFolder.Name = "linkOpenLogFolder";
            this.linkOpenLogFolder.Size = new System.Drawing.Size(79, 13);
            this.linkOpenLogFolder.TabIndex = 7;
            this.linkOpenLogFolder.TabStop = true;
            this.linkOpenLogFolder.Text = "Open log folder";
            this.linkOpenLogFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOpenLogFolderHandler);
            // 
            // linkOpenOutputFolder
            // 
            this.linkOpenOutputFolder.AutoSize = true;
            this.linkOpenOutputFolder.Location = new System.Drawing.Point(690, 132);
            this.linkOpenOutputFolder.Margin = new System.Windows.Forms.Padding(0);
            this.linkOpenOutputFolder.Name = "linkOpenOutputFolder";
            this.linkOpenOutputFolder.Size = new System.Drawing.Size(97, 13);
            this.linkOpenOutputFolder.TabIndex = 6;
            this.linkOpenOutputFolder.TabStop = true;
            this.linkOpenOutputFolder.Text = "Open Output folder";
            this.linkOpenOutputFolder.Visible = false;
            this.linkOpenOutputFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOpenFolderHandler);
            // 
            // buttonSelectExcelFile
            // 
            this.buttonSelectExcelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectExcelFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonSelectExcelFile.Location = new System.Drawing.Point(444, 24);
            this.buttonSelectExcelFile.Name = "buttonSelectExcelFile";
            this.buttonSelectExcelFile.Size = new System.Drawing.Size(28, 22);
            this.buttonSelectExcelFile.TabIndex = 1;
            this.buttonSelectExcelFile.Text = "...";
            this.buttonSelectExcelFile.UseVisualStyleBackColor = true;
            this.buttonSelectExcelFile.Click += new System.EventHandler(this.SelectExcelFileHandler);
            // 
            // textBlockExcelFile
            // 
            this.textBlockExcelFile.AutoSize = true;
            this.textBlockExcelFile.Location = new System.Drawing.Point(6, 28);
            this.textBlockExcelFile.Name = "textBlockExcelFile";
            this.textBlockExcelFile.Size = new System.Drawing.Size(52, 13);
            this.textBlockExcelFile.TabIndex = 2;
            this.textBlockExcelFile.Text = "Excel file:";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Enabled = false;
            this.buttonGenerate.Location = new System.Drawing.Point(521, 89);
            this.buttonGenerate.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(82, 22);
            this.buttonGenerate.TabIndex = 5;
            this.buttonGenerate.Text = "&Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.GenerateHandler);
            // 
            // comboBoxTransactionType
            // 
            this.comboBoxTransactionType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxTransactionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTransactionType.Enabled = false;
            this.comboBoxTransactionType.FormattingEnabled = true;
            this.comboBoxTransactionType.Location = new System.Drawing.Point(105, 78);
            this.comboBoxTransactionType.Name = "comboBoxTransactionType";
            this.comboBoxTransactionType.Size = new System.Drawing.Size(214, 21);
            this.comboBoxTransactionType.TabIndex = 4;
            this.comboBoxTransactionType.SelectedIndexChanged += new System.EventHandler(this.TransactionTypeChangedHandler);
            // 
            // labelTransactionType
            // 
            this.labelTransactionType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTransactionType.AutoSize = true;
            this.labelTransactionType.Location = new System.Drawing.Point(6, 81);
            this.labelTransactionType.Name = "labelTransactionType";
            this.labelTransactionType.Size = new System.Drawing.Size(89, 13);
            this.labelTransactionType.TabIndex = 3;
            this.labelTransactionType.Text = "Transaction type:";
            // 
            // linkValidationErrors
            // 
            this.linkValidationErrors.AutoSize = true;
            this.linkValidationErrors.Location = new System.Drawing.Point(518, 145);
            this.linkValidationErrors.Margin = new System.Windows.Forms.Padding(0);
            this.linkValidationErrors.Name = "linkValidationErrors";
            this.linkValidationErrors.Size = new System.Drawing.Size(111, 13);
            this.linkValidationErrors.TabIndex = 10;
            this.linkValidationErrors.TabStop = true;
            this.linkValidationErrors.Text = "Show validation errors";
            this.linkValidationErrors.Visible = false;
            this.linkValidationErrors.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkValidationErrorsHandler);
            // 
            // textBoxExcelFile
            // 
            this.textBoxExcelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExcelFile.Location = new System.Drawing.Point(105, 25);
            this.textBoxExcelFile.Name = "textBoxExcelFile";
            this.textBoxExcelFile.ReadOnly = true;
            this.textBoxExcelFile.Size = new System.Drawing.Size(340, 20);
            this.textBoxExcelFile.TabIndex = 12;
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.labelPostOfficeType);
            this.groupBoxFile.Controls.Add(this.ComboBoxValidationRules);
            this.groupBoxFile.Controls.Add(this.textBlockExcelFile);
            this.groupBoxFile.Controls.Add(this.textBoxExcelFile);
            this.groupBoxFile.Controls.Add(this.comboBoxTransactionType);
            this.groupBoxFile.Controls.Add(this.labelTransactionType);
            this.groupBoxFile.Controls.Add(this.buttonSelectExcelFile);
            this.groupBoxFile.Location = new System.Drawing.Point(16, 64);
            this.groupBoxFile.Margin = new System.Windows.Forms.Padding(16, 16, 0, 0);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(489, 113);
            this.groupBoxFile.TabIndex = 13;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Select an Excel file to generate transactions";
            // 
            // labelPostOfficeType
            // 
            this.labelPostOfficeType.AutoSize = true;
            this.labelPostOfficeType.Location = new System.Drawing.Point(6, 54);
            this.labelPostOfficeType.Name = "labelPostOfficeType";
            this.labelPostOfficeType.Size = new System.Drawing.Size(81, 13);
            this.labelPostOfficeType.TabIndex = 14;
            this.labelPostOfficeType.Text = "Validation rules:";
            // 
            // ComboBoxValidationRules
            // 
            this.ComboBoxValidationRules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxValidationRules.FormattingEnabled = true;
            this.ComboBoxValidationRules.Location = new System.Drawing.Point(105, 51);
            this.ComboBoxValidationRules.Name = "ComboBoxValidationRules";
            this.ComboBoxValidationRules.Size = new System.Drawing.Size(214, 21);
            this.ComboBoxValidationRules.TabIndex = 13;
            this.ComboBoxValidationRules.SelectedIndexChanged += new System.EventHandler(this.ValidationRulesChangedHandler);
            // 
            // linkValidationWarnings
            // 
            this.linkValidationWarnings.AutoSize = true;
            this.linkValidationWarnings.Location = new System.Drawing.Point(518, 158);
            this.linkValidationWarnings.Name = "linkValidationWarnings";
            this.linkValidationWarnings.Size = new System.Drawing.Size(127, 13);
            this.linkValidationWarnings.TabIndex = 15;
            this.linkValidationWarnings.TabStop = true;
            this.linkValidationWarnings.Text = "Show validation warnings";
            this.linkValidationWarnings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkValidationErrorsHandler);
            // 
            // linkVerificationErrors
            // 
            this.linkVerificationErrors.AutoSize = true;
            this.linkVerificationErrors.Location = new System.Drawing.Point(518, 132);
            this.linkVerificationErrors.Name = "linkVerificationErrors";
            this.linkVerificationErrors.Size = new System.Drawing.Size(117, 13);
            this.linkVerificationErrors.TabIndex = 16;
            this.linkVerificationErrors.TabStop = true;
            this.linkVerificationErrors.Text = "Show verification errors";
            this.linkVerificationErrors.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkVerificationErrorsHandler);
            // 
            // buttonUpload
            // 
            this.buttonUpload.Location = new System.Drawing.Point(619, 88);
            this.buttonUpload.Margin = new System.Windows.Forms.Padding(16, 0, 0, 0);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(82, 22);
            this.buttonUpload.TabIndex = 18;
            this.buttonUpload.Text = "&Upload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Visible = false;
            this.buttonUpload.Click += new System.EventHandler(this.UploadHandler);
            // 
            // poLogins
            // 
            this.poLogins.Location = new System.Drawing.Point(16, 24);
            this.poLogins.Margin = new System.Windows.Forms.Padding(16, 24, 3, 3);
            this.poLogins.Name = "poLogins";
            this.poLogins.Size = new System.Drawing.Size(597, 21);
            this.poLogins.TabIndex = 17;
            // 
            // statisticsControl
            // 
            this.statisticsControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.statisticsControl.Location = new System.Drawing.Point(16, 197);
            this.statisticsControl.Margin = new System.Windows.Forms.Padding(16, 20, 16, 16);
            this.statisticsControl.Name = "statisticsControl";
            this.statisticsControl.Size = new System.Drawing.Size(845, 271);
            this.statisticsControl.TabIndex = 14;
            // 
            // MainView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.poLogins);
            this.Controls.Add(this.linkVerificationErrors);
            this.Controls.Add(this.linkValidationWarnings);
            this.Controls.Add(this.statisticsControl);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.linkValidationErrors);
            this.Controls.Add(this.linkOpenLogFolder);
            this.Controls.Add(this.linkOpenOutputFolder);
            this.Controls.Add(this.buttonGenerate);
            this.Name = "MainView";
            this.Size = new System.Drawing.Size(880, 521);
            this.Load += new System.EventHandler(this.LoadHandler);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragDropHandler);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragOverHandler);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
