/*
 * A WinForms user control that shows upload validation errors in a DevExpress grid, with a file
 * selector, a save/open link and a close link. The host calls Initialize, then AddFileNames, and
 * feeds rows through UpdateGrid. The control raises SelectedFileNameChanged when the selection
 * changes and SaveReport once the user has picked a destination. The save link's caption doubles
 * as a mode flag: a save caption means the next click saves, and any other caption means it opens
 * SavedReportFullPath. A successful save switches the caption to an open caption, and changing the
 * selection switches it back to a save caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galvelin.Common.Services;
using Galvelin.Connect;
using Galvelin.Connect.Entities;
using Galvelin.Connectivity.UI.ViewServiceLayer;
using Galvelin.Connectivity.UI.ViewServiceLayer.Helpers;
using Galvelin.Connectivity.UI.ViewServiceLayer.Resources;
using Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;

namespace Galvelin.Connectivity.UI.Forms
{
	/// <summary>
	/// Implements IValidationReportView, so a presenter can drive it through properties and events
	/// instead of touching the controls directly.
	/// </summary>
	public class ValidationReportView : UserControl, IValidationReportView
	{
		/// <summary>
		/// 
		/// Post Office Environment Type
		/// 
		/// </summary>
		private PostOfficeEnvironmentTypeEnum _postOfficeEnvironmentType;

		/// <summary>
		/// 
		/// Selected file name
		/// 
		/// </summary>
		public string SelectedFileName => cbFileNames.SelectedItem.ToString();

		/// <summary>
		/// 
		/// Save file name
		/// 
		/// </summary>
		public string SaveFileName { get; private set; }

		/// <summary>
		/// 
		/// Saved report directory path
		/// 
		/// </summary>
		public string SavedReportPath { get; set; }

		/// <summary>
		/// 
		/// Saved report full path
		/// 
		/// </summary>
		public string SavedReportFullPath { get; set; }

		/// <summary>
		/// 
		/// Selected file name value changed event
		/// 
		/// </summary>
		public event VoidHandler SelectedFileNameChanged;

		/// <summary>
		/// 
		/// Save report event
		/// 
		/// </summary>
		public event VoidHandler SaveReport;

		/// <summary>
		/// 
		/// Constructor
		/// 
		/// </summary>
		public ValidationReportView()
		{
			// Creates the controls and wires every event handler, so no member that reads a
			// control may run before this call.
			InitializeComponent();
		}

		#region Events Handlers

		/// <summary>
		/// 
		/// Close link click event handler
		/// 
		/// </summary>
		/// <param name="sender">Source</param>
		/// <param name="e">Event arguments</param>
		private void OnCloseLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// ParentForm is null when the control is not hosted in a form, and then the click
				// does nothing.
				ParentForm?.Close();
			}
			catch (Exception ex)
			{
				LoggingService.Log.Error(ex.ToString());
				MessageBox.Show(ValidationReportResources.ExceptionMessage, ValidationReportResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 
		/// Selected file name value changed event handler
		/// 
		/// </summary>
		/// <param name="sender">Source</param>
		/// <param name="e">Event arguments</param>
		private void OnSelectedFileNameChangedHandler(object sender, EventArgs e)
		{
			try
			{
				// Resets the link to a save caption, so the next click saves the newly selected
				// file instead of opening the path from an earlier save. For example, after saving
				// all files the link shows OpenReportsFolder, and selecting one file changes it to
				// SaveReport.
				linkSaveReport.Text = SelectedFileName == ValidationReportResources.AllFiles ? ValidationReportResources.SaveReports : ValidationReportResources.SaveReport;
				SelectedFileNameChanged?.Invoke();
			}
			catch (Exception ex)
			{
				LoggingService.Log.Error(ex.ToString());
				MessageBox.Show(ValidationReportResources.ExceptionMessage, ValidationReportResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 
		/// Save report link click event handler
		/// 
		/// </summary>
		/// <param name="sender">Source</param>
		/// <param name="e">Event arguments</param>
		private void OnSaveReportLinkClickedHandler(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Only the two save captions lead to saving, and any other caption opens the saved
				// path.
				if (linkSaveReport.Text == ValidationReportResources.SaveReport || linkSaveReport.Text == ValidationReportResources.SaveReports)
					SaveReportFiles();
				else
					OpenReportFolder();
			}
			catch (Exception ex)
			{
				LoggingService.Log.Error(ex.ToString());
				MessageBox.Show(ValidationReportResources.ExceptionMessage, ValidationReportResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 
		/// Grid view show filter pop-up list box event handler
		/// 
		/// </summary>
		/// <param name="sender">Source</param>
		/// <param name="e">Event arguments</param>
		private void OnGridViewValidationReportsShowFilterPopupCheckedListBoxHandler(object sender, DevExpress.XtraGrid.Views.Grid.FilterPopupCheckedListBoxEventArgs e)
		{
			((DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit)e.CheckedComboBox).PopupSizeable = false;
		}

		/// <summary>
		/// 
		/// Grid view key down event handler
		/// 
		/// </summary>
		/// <param name="sender">Source</param>
		/// <param name="e">Event arguments</param>
		private void OnGridViewValidationReportsKeyDownHandler(object sender, KeyEventArgs e)
		{
			// Only Ctrl+C is handled here, and every other key passes through to the grid's
			// default handling.
			if (!(e.Control && e.KeyCode == Keys.C))
				return;

			// Copies the focused cell's formatted display text, not its underlying value. For an
			// empty cell the clipboard is left untouched, but the key is still marked handled.
			var focusedText = gridViewValidationReports.GetFocusedDisplayText();
			if (!string.IsNullOrEmpty(focusedText))
				Clipboard.SetText(focusedText);
			e.Handled = true;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// 
		/// Used for view initialization
		/// 
		/// </summary>
		/// <param name="postOfficeEnvironmentType">Post office environment type</param>
		public void Initialize(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType)
		{
			// Stored before the try block, so the environment used by SaveReportFiles to convert
			// the file name is recorded even if the column setup below throws.
			_postOfficeEnvironmentType = postOfficeEnvironmentType;

			try
			{

				// In OBTATIA environments the Rule ID column is hidden and the field column takes the
				// DHPO caption.
				if (PostOfficeEnvironment.IsObtatiaEnvironment(postOfficeEnvironmentType))
				{
					colRuleId.Visible = false;
					colObjectPropertyName.Caption = ValidationReportResources.DhpoFieldName;
				}
			}
			catch (Exception ex)
			{
				LoggingService.Log.Error(ex.ToString());
				MessageBox.Show(ValidationReportResources.ExceptionMessage, ValidationReportResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// 
		/// Fill combobox file names list
		/// 
		/// </summary>
		/// <param name="fileNames">List of file names</param>
		public void AddFileNames(IList<string> fileNames)
		{
			// A null or empty list returns early and leaves the combo box's previous items
			// unchanged.
			if (fileNames == null || fileNames.Count == 0)
				return;

			var controlFileNames = new List<string>();

			// The all-files entry is added only for two or more files and goes first, so index 0
			// selects it. For example, ["a","b"] becomes [AllFiles,"a","b"] with AllFiles
			// selected, while ["a"] selects "a".
			if (fileNames.Count > 1)
				controlFileNames.Add(ValidationReportResources.AllFiles);

			controlFileNames.AddRange(fileNames);

			cbFileNames.DataSource = controlFileNames;
			cbFileNames.SelectedIndex = 0;
		}

		/// <summary>
		/// 
		/// Update grid with upload error messages
		/// 
		/// </summary>
		/// <param name="errors">Error messages</param>
		public void UpdateGrid(IList<UploadValidationErrorMessage> errors)
		{
			// Rows carry a source file column only when several files are shown together.
			colTransactionFile.Visible = SelectedFileName == ValidationReportResources.AllFiles;

			// A single row with any non-blank reference field switches the whole grid to the
			// reference layout. errors must not be null.
			var isNewFormat = errors.Any(x => !string.IsNullOrWhiteSpace(x.ReferenceObjectPropertyValue) || !string.IsNullOrWhiteSpace(x.ReferenceObjectPropertyName) || !string.IsNullOrWhiteSpace(x.ReferenceObjectName));
			if (isNewFormat)
			{
				colTransactionType.Visible = false;
				colAdditionalReference.Visible = false;

				colReferenceObjectName.Visible = true;
				// Setting VisibleIndex to the column count moves a column to the end. Each
				// assignment below pushes the previous one left, so the final order is reference
				// object, reference field, reference value, then description.
				colReferenceObjectName.VisibleIndex = gridViewValidationReports.Columns.Count;

				colReferenceName.Visible = true;
				colReferenceName.VisibleIndex = gridViewValidationReports.Columns.Count;

				colReferenceValue.Visible = true;
				colReferenceValue.VisibleIndex = gridViewValidationReports.Columns.Count;

				colErrorDescription.VisibleIndex = gridViewValidationReports.Columns.Count;
			}

			// Binds a lazy projection of the errors. TryParse turns rule IDs into numbers so they
			// sort numerically: "105" becomes 105, while a blank or non-numeric ID becomes null.
			gridValidationReports.DataSource = errors.Select(x => new ValidationErrorMessageViewModel
			{
				FileName = x.FileName,
				TransactionType = x.TransactionType,
				ErrorType = x.ErrorType,
				ValidationRuleId = int.TryParse(x.ValidationRuleId, out var ruleId) ? (int?)ruleId : null,
				OwnerObjectName = x.OwnerObjectName,
				OwnerObjectPropertyName = x.OwnerObjectPropertyName,
				OwnerObjectPropertyValue = x.OwnerObjectPropertyValue,
				ReferenceObjectName = x.ReferenceObjectName,
				ReferenceName = x.ReferenceObjectPropertyName,
				ReferenceValue = x.ReferenceObjectPropertyValue,
				AdditionalReference = x.AdditionalReference,
				ErrorDescription = x.ErrorDescription
			});

			// Column widths are fitted after binding, so they reflect the new rows.
			gridViewValidationReports.BestFitColumns();
			gridViewValidationReports.FocusedColumn = colTransactionFile.Visible ? colTransactionFile : isNewFormat ? colTransactionType : colErrorType;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// 
		/// Save report file(s)
		/// 
		/// </summary>
		private void SaveReportFiles()
		{
			// Saving all files asks for a folder, while saving a single file asks for a target
			// file through a save dialog.
			if (SelectedFileName == ValidationReportResources.AllFiles)
			{
				// SaveFileName carries the all-files caption itself, which is what a SaveReport
				// handler sees for a multi-file save.
				SaveFileName = SelectedFileName;

				using (var saveDirectoryDialog = new FolderBrowserDialog
				{
					Description = ValidationReportResources.SelectFolderDescription,
					SelectedPath = SavedReportPath
				})
				{
					if (saveDirectoryDialog.ShowDialog() == DialogResult.OK)
					{
						// The path is updated before SaveReport is raised, so the handler reads
						// the chosen folder. It also becomes the dialog's starting folder next
						// time.
						SavedReportPath = saveDirectoryDialog.SelectedPath;
						SaveReport?.Invoke();
						// Puts the link into open mode, so the next click opens the saved location
						// instead of saving again.
						linkSaveReport.Text = SelectedFileName == ValidationReportResources.AllFiles ? ValidationReportResources.OpenReportsFolder : ValidationReportResources.OpenReport;
						MessageBox.Show(ValidationReportResources.AllFilesSavedSuccessfully, ValidationReportResources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			else
			{
				// The environment-specific name sets the dialog's default file name, and its
				// extension selects the file type filter.
				SaveFileName = FileHelper.ConvertExcelFileName(SelectedFileName, _postOfficeEnvironmentType);

				// OverwritePrompt is off, so choosing an existing file does not ask for
				// confirmation.
				using (var saveReportFileDialog = new SaveFileDialog
				{
					Title = ValidationReportResources.SelectDirectoryTitle,
					InitialDirectory = SavedReportPath,
					FileName = string.Format(ValidationReportResources.ReportFileName, Path.GetFileNameWithoutExtension(SaveFileName)),
					Filter = FileExtension.GetFileFilter(FileExtension.GetFileExtensionType(SaveFileName)),
					OverwritePrompt = false
				})
				{
					if (saveReportFileDialog.ShowDialog() == DialogResult.OK)
					{
						// Only the chosen directory is kept, and the file name typed in the dialog
						// is not stored by this view.
						SavedReportPath = Path.GetDirectoryName(saveReportFileDialog.FileName);
						SaveReport?.Invoke();
						linkSaveReport.Text = SelectedFileName == ValidationReportResources.AllFiles ? ValidationReportResources.OpenReportsFolder : ValidationReportResources.OpenReport;
						MessageBox.Show(ValidationReportResources.SelectedFileSavedSuccessfully, ValidationReportResources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
		}

		/// <summary>
		/// 
		/// Open report folder
		/// 
		/// </summary>
		private void OpenReportFolder()
		{
			// SavedReportFullPath is set by the host and may name either a folder or a file. Any
			// other value, including null, shows the not-found message.
			if (Directory.Exists(SavedReportFullPath) || File.Exists(SavedReportFullPath))
			{
				Process.Start(SavedReportFullPath);
			}
			else
			{
				MessageBox.Show(ValidationReportResources.PathNotFound, ValidationReportResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region Component Designer Section

		/// <summary>
		/// 
		/// Clean up any resources being used
		/// 
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed or False if not</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// 
		/// Method required for Designer support - do not modify the contents of this method
		/// 
		/// </summary>
		private void InitializeComponent()
		{
			cbFileNames = new System.Windows.Forms.ComboBox();
			lblFileName = new System.Windows.Forms.Label();
			linkSaveReport = new System.Windows.Forms.LinkLabel();
			linkClose = new System.Windows.Forms.LinkLabel();
			gridValidationReports = new DevExpress.XtraGrid.GridControl();
			gridViewValidationReports = new DevExpress.XtraGrid.Views.Grid.GridView();
			colTransactionFile = new DevExpress.XtraGrid.Columns.GridColumn();
			colTransactionType = new DevExpress.XtraGrid.Columns.GridColumn();
			colErrorType = new DevExpress.XtraGrid.Columns.GridColumn();
			colRuleId = new DevExpress.XtraGrid.Columns.GridColumn();
			colObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
			colObjectPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
			colObjectPropertyValue = new DevExpress.XtraGrid.Columns.GridColumn();
			colAdditionalReference = new DevExpress.XtraGrid.Columns.GridColumn();
			colReferenceObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
			colReferenceName = new DevExpress.XtraGrid.Columns.GridColumn();
			colReferenceValue = new DevExpress.XtraGrid.Columns.GridColumn();
			colErrorDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			errorDescriptionItemMemoEdit = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			((System.ComponentModel.ISupportInitialize)(gridValidationReports)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridViewValidationReports)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(errorDescriptionItemMemoEdit)).BeginInit();
			SuspendLayout();
			// 
			// cbFileNames
			// 
			cbFileNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cbFileNames.FormattingEnabled = true;
			cbFileNames.Location = new System.Drawing.Point(104, 14);
			cbFileNames.Margin = new System.Windows.Forms.Padding(4);
			cbFileNames.Name = "cbFileNames";
			cbFileNames.Size = new System.Drawing.Size(495, 24);
			cbFileNames.TabIndex = 0;
			cbFileNames.SelectedValueChanged += OnSelectedFileNameChangedHandler;
			// 
			// lblFileName
			// 
			lblFileName.AutoSize = true;
			lblFileName.Location = new System.Drawing.Point(20, 17);
			lblFileName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			lblFileName.Name = "lblFileName";
			lblFileName.Size = new System.Drawing.Size(73, 16);
			lblFileName.TabIndex = 1;
			lblFileName.Text = "File Name:";
			// 
			// linkSaveReport
			// 
			linkSaveReport.AutoSize = true;
			linkSaveReport.Location = new System.Drawing.Point(621, 17);
			linkSaveReport.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			linkSaveReport.Name = "linkSaveReport";
			linkSaveReport.Size = new System.Drawing.Size(123, 16);
			linkSaveReport.TabIndex = 2;
			linkSaveReport.TabStop = true;
			linkSaveReport.Text = "Save upload report";
			linkSaveReport.LinkClicked += OnSaveReportLinkClickedHandler;
			// 
			// linkClose
			// 
			linkClose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			linkClose.AutoSize = true;
			linkClose.Location = new System.Drawing.Point(1656, 17);
			linkClose.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			linkClose.Name = "linkClose";
			linkClose.Size = new System.Drawing.Size(43, 16);
			linkClose.TabIndex = 53;
			linkClose.TabStop = true;
			linkClose.Text = "Close";
			linkClose.LinkClicked += OnCloseLinkClickedHandler;
			// 
			// gridValidationReports
			// 
			gridValidationReports.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			gridValidationReports.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
			gridValidationReports.Location = new System.Drawing.Point(23, 58);
			gridValidationReports.MainView = gridViewValidationReports;
			gridValidationReports.Margin = new System.Windows.Forms.Padding(4);
			gridValidationReports.Name = "gridValidationReports";
			gridValidationReports.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { errorDescriptionItemMemoEdit });
			gridValidationReports.Size = new System.Drawing.Size(1688, 415);
			gridValidationReports.TabIndex = 56;
			gridValidationReports.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewValidationReports });
			// 
			// gridViewValidationReports
			// 
			gridViewValidationReports.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colTransactionFile, colTransactionType, colErrorType, colRuleId, colObjectName, colObjectPropertyName, colObjectPropertyValue, colAdditionalReference, colReferenceObjectName, colReferenceName, colReferenceValue, colErrorDescription });
			gridViewValidationReports.DetailHeight = 431;
			gridViewValidationReports.GridControl = gridValidationReports;
			gridViewValidationReports.Name = "gridViewValidationReports";
			gridViewValidationReports.OptionsBehavior.Editable = false;
			gridViewValidationReports.OptionsFilter.AllowFilterEditor = false;
			gridViewValidationReports.OptionsView.RowAutoHeight = true;
			gridViewValidationReports.OptionsView.ShowGroupPanel = false;
			gridViewValidationReports.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colTransactionFile, DevExpress.Data.ColumnSortOrder.Ascending), new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colRuleId, DevExpress.Data.ColumnSortOrder.Ascending) });
			gridViewValidationReports.ShowFilterPopupCheckedListBox += OnGridViewValidationReportsShowFilterPopupCheckedListBoxHandler;
			gridViewValidationReports.KeyDown += OnGridViewValidationReportsKeyDownHandler;
			// 
			// colTransactionFile
			// 
			colTransactionFile.AppearanceHeader.Options.UseTextOptions = true;
			colTransactionFile.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colTransactionFile.Caption = "Transaction File";
			colTransactionFile.FieldName = "FileName";
			colTransactionFile.MinWidth = 113;
			colTransactionFile.Name = "colTransactionFile";
			colTransactionFile.OptionsColumn.ReadOnly = true;
			colTransactionFile.OptionsFilter.AllowFilter = false;
			colTransactionFile.Visible = true;
			colTransactionFile.VisibleIndex = 0;
			colTransactionFile.Width = 247;
			// 
			// colTransactionType
			// 
			colTransactionType.AppearanceHeader.Options.UseTextOptions = true;
			colTransactionType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colTransactionType.Caption = "Transaction";
			colTransactionType.FieldName = "TransactionType";
			colTransactionType.MinWidth = 120;
			colTransactionType.Name = "colTransactionType";
			colTransactionType.OptionsColumn.ReadOnly = true;
			colTransactionType.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colTransactionType.Visible = true;
			colTransactionType.VisibleIndex = 1;
			colTransactionType.Width = 152;
			// 
			// colErrorType
			// 
			colErrorType.AppearanceHeader.Options.UseTextOptions = true;
			colErrorType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colErrorType.Caption = "Type";
			colErrorType.FieldName = "ErrorType";
			colErrorType.MinWidth = 80;
			colErrorType.Name = "colErrorType";
			colErrorType.OptionsColumn.ReadOnly = true;
			colErrorType.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colErrorType.Visible = true;
			colErrorType.VisibleIndex = 2;
			colErrorType.Width = 116;
			// 
			// colRuleId
			// 
			colRuleId.AppearanceHeader.Options.UseTextOptions = true;
			colRuleId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colRuleId.Caption = "Rule ID";
			colRuleId.FieldName = "ValidationRuleId";
			colRuleId.MaxWidth = 133;
			colRuleId.MinWidth = 93;
			colRuleId.Name = "colRuleId";
			colRuleId.OptionsColumn.ReadOnly = true;
			colRuleId.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colRuleId.Visible = true;
			colRuleId.VisibleIndex = 3;
			colRuleId.Width = 93;
			// 
			// colObjectName
			// 
			colObjectName.AppearanceHeader.Options.UseTextOptions = true;
			colObjectName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colObjectName.Caption = "Object";
			colObjectName.FieldName = "OwnerObjectName";
			colObjectName.MinWidth = 120;
			colObjectName.Name = "colObjectName";
			colObjectName.OptionsColumn.ReadOnly = true;
			colObjectName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colObjectName.Visible = true;
			colObjectName.VisibleIndex = 4;
			colObjectName.Width = 120;
			// 
			// colObjectPropertyName
			// 
			colObjectPropertyName.AppearanceHeader.Options.UseTextOptions = true;
			colObjectPropertyName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colObjectPropertyName.Caption = "Field";
			colObjectPropertyName.FieldName = "OwnerObjectPropertyName";
			colObjectPropertyName.MinWidth = 120;
			colObjectPropertyName.Name = "colObjectPropertyName";
			colObjectPropertyName.OptionsColumn.ReadOnly = true;
			colObjectPropertyName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colObjectPropertyName.Visible = true;
			colObjectPropertyName.VisibleIndex = 5;
			colObjectPropertyName.Width = 163;
			// 
			// colObjectPropertyValue
			// 
			colObjectPropertyValue.AppearanceHeader.Options.UseTextOptions = true;
			colObjectPropertyValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colObjectPropertyValue.Caption = "Field Value";
			colObjectPropertyValue.FieldName = "OwnerObjectPropertyValue";
			colObjectPropertyValue.MinWidth = 120;
			colObjectPropertyValue.Name = "colObjectPropertyValue";
			colObjectPropertyValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colObjectPropertyValue.OptionsColumn.ReadOnly = true;
			colObjectPropertyValue.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colObjectPropertyValue.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			colObjectPropertyValue.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			colObjectPropertyValue.Visible = true;
			colObjectPropertyValue.VisibleIndex = 6;
			colObjectPropertyValue.Width = 163;
			// 
			// colAdditionalReference
			// 
			colAdditionalReference.AppearanceHeader.Options.UseTextOptions = true;
			colAdditionalReference.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colAdditionalReference.Caption = "Add. Reference";
			colAdditionalReference.FieldName = "AdditionalReference";
			colAdditionalReference.MinWidth = 133;
			colAdditionalReference.Name = "colAdditionalReference";
			colAdditionalReference.OptionsColumn.ReadOnly = true;
			colAdditionalReference.OptionsFilter.AllowFilter = false;
			colAdditionalReference.Visible = true;
			colAdditionalReference.VisibleIndex = 7;
			colAdditionalReference.Width = 183;
			// 
			// colReferenceObjectName
			// 
			colReferenceObjectName.AppearanceHeader.Options.UseTextOptions = true;
			colReferenceObjectName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colReferenceObjectName.Caption = "Ref. Object";
			colReferenceObjectName.FieldName = "ReferenceObjectName";
			colReferenceObjectName.MinWidth = 120;
			colReferenceObjectName.Name = "colReferenceObjectName";
			colReferenceObjectName.OptionsColumn.ReadOnly = true;
			colReferenceObjectName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colReferenceObjectName.Width = 120;
			// 
			// colReferenceName
			// 
			colReferenceName.AppearanceHeader.Options.UseTextOptions = true;
			colReferenceName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colReferenceName.Caption = "Ref. Field";
			colReferenceName.FieldName = "ReferenceName";
			colReferenceName.MinWidth = 107;
			colReferenceName.Name = "colReferenceName";
			colReferenceName.OptionsColumn.ReadOnly = true;
			colReferenceName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colReferenceName.Width = 107;
			// 
			// colReferenceValue
			// 
			colReferenceValue.AppearanceHeader.Options.UseTextOptions = true;
			colReferenceValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colReferenceValue.Caption = "Ref. Field Value";
			colReferenceValue.FieldName = "ReferenceValue";
			colReferenceValue.MinWidth = 140;
			colReferenceValue.Name = "colReferenceValue";
			colReferenceValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colReferenceValue.OptionsColumn.ReadOnly = true;
			colReferenceValue.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
			colReferenceValue.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			colReferenceValue.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			colReferenceValue.Width = 140;
			// 
			// colErrorDescription
			// 
			colErrorDescription.AppearanceHeader.Options.UseTextOptions = true;
			colErrorDescription.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			colErrorDescription.Caption = "Description";
			colErrorDescription.ColumnEdit = errorDescriptionItemMemoEdit;
			colErrorDescription.FieldName = "ErrorDescription";
			colErrorDescription.MinWidth = 267;
			colErrorDescription.Name = "colErrorDescription";
			colErrorDescription.OptionsColumn.ReadOnly = true;
			colErrorDescription.OptionsFilter.AllowFilter = false;
			colErrorDescription.Visible = true;
			colErrorDescription.VisibleIndex = 8;
			colErrorDescription.Width = 428;
			// 
			// errorDescriptionItemMemoEdit
			// 
			errorDescriptionItemMemoEdit.Name = "errorDescriptionItemMemoEdit";
			// 
			// ValidationReportView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(gridValidationReports);
			Controls.Add(linkClose);
			Controls.Add(linkSaveReport);
			Controls.Add(lblFileName);
			Controls.Add(cbFileNames);
			Margin = new System.Windows.Forms.Padding(4);
			Name = "ValidationReportView";
			Size = new System.Drawing.Size(1729, 492);
			((System.ComponentModel.ISupportInitialize)gridValidationReports).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewValidationReports).EndInit();
			((System.ComponentModel.ISupportInitialize)errorDescriptionItemMemoEdit).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Not assigned in InitializeComponent, so Dispose's null check skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox cbFileNames;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.LinkLabel linkSaveReport;
		private System.Windows.Forms.LinkLabel linkClose;
		private DevExpress.XtraGrid.GridControl gridValidationReports;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewValidationReports;
		/// <summary>
		/// Together with colRuleId, this column forms the grid's default sort, which orders rows by
		/// file and then by rule ID.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colTransactionFile;
		private DevExpress.XtraGrid.Columns.GridColumn colTransactionType;
		private DevExpress.XtraGrid.Columns.GridColumn colErrorType;
		/// <summary>
		/// Hidden by Initialize in OBTATIA environments, where the rows still keep their rule ID
		/// values.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colRuleId;
		private DevExpress.XtraGrid.Columns.GridColumn colObjectName;
		/// <summary>
		/// Its caption is replaced by the DHPO field name in OBTATIA environments.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colObjectPropertyName;
		private DevExpress.XtraGrid.Columns.GridColumn colObjectPropertyValue;
		private DevExpress.XtraGrid.Columns.GridColumn colAdditionalReference;
		/// <summary>
		/// This column and the two after it start hidden and are shown only when UpdateGrid detects
		/// reference data.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceObjectName;
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceName;
		private DevExpress.XtraGrid.Columns.GridColumn colReferenceValue;
		/// <summary>
		/// Renders descriptions through a memo editor, so long text wraps within the automatic row
		/// height.
		/// </summary>
		private DevExpress.XtraGrid.Columns.GridColumn colErrorDescription;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit errorDescriptionItemMemoEdit;

		#endregion
	}
}
