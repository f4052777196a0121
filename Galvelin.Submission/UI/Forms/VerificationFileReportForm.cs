/*
 * Shows the errors from a verification-errors repository in a read-only grid with three bound
 * columns. A bottom panel holds a Close button. The grid is bound once to the repository's Errors
 * list when the form is built, and no presenter is involved.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Submission.Entities;
using Galvelin.Submission.Repositories.Interfaces;
using Galvelin.Submission.Resources;

namespace Galvelin.Submission.UI.Forms
{
    /// <summary>
    /// Lists the structural errors found in the selected workbook, one row per error with its
    /// worksheet and column.
    /// </summary>
    public class VerificationFileReportForm : Form
    {
        public VerificationFileReportForm(IVerificationErrorsRepository errorsRepository)
        {
            Name = "VerificationFileReportForm";
            Text = "Verification Errors";
            Icon = GlobalResources.GS;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(800, 400);

            // Read-only, with no add or delete rows, so the grid only displays;
            // AutoGenerateColumns is off, so only the three columns added below appear.
            var gridErrors = new DataGridView
            {
                Name = "gridErrors",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            // Using nameof ties each column's DataPropertyName to the VerificationFileError
            // property, so renaming a property does not silently break the binding.
            gridErrors.Columns.Add(CreateColumn(nameof(VerificationFileError.Worksheet), "Worksheet", 140));
            gridErrors.Columns.Add(CreateColumn(nameof(VerificationFileError.Column), "Column", 160));
            DataGridViewTextBoxColumn columnDescription = CreateColumn(nameof(VerificationFileError.Description), "Description", 100);
            // Fill mode lets Description take the width the two fixed columns (140 and 160) leave
            // over, so it grows when the form is resized.
            columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridErrors.Columns.Add(columnDescription);
            // Bound once here, so later changes to Errors reach the grid only if that list raises
            // change notifications.
            gridErrors.DataSource = errorsRepository.Errors;

            var buttonClose = new Button
            {
                Name = "buttonClose",
                Text = "Close",
                DialogResult = DialogResult.Cancel,
                Dock = DockStyle.Right,
                Width = 75
            };
            // The 4-pixel padding keeps the right-docked 75-wide Close button off the panel edges:
            // the 31-pixel height minus 8 leaves a 23-pixel button.
            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 31, Padding = new Padding(4) };
            panelButtons.Controls.Add(buttonClose);

            Controls.Add(gridErrors);
            // The panel is added after the grid, so it docks to the bottom first and the
            // fill-docked grid takes the rest.
            Controls.Add(panelButtons);
            // With CancelButton set, Esc closes the form through the Close button.
            CancelButton = buttonClose;
        }

        /// <summary>
        /// Builds a bound text column named after its field. For example, "Worksheet" gives a
        /// column named "columnWorksheet" that reads the Worksheet property.
        /// </summary>
        private static DataGridViewTextBoxColumn CreateColumn(string fieldName, string caption, int width)
        {
            return new DataGridViewTextBoxColumn
            {
                Name = "column" + fieldName,
                DataPropertyName = fieldName,
                HeaderText = caption,
                Width = width
            };
        }
    }
}
