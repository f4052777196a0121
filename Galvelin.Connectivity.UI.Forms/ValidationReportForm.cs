using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galvelin.Connect;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Presenters;

namespace Galvelin.Connectivity.UI.Forms
{
    /// <summary>
    /// Hosts <see cref="ValidationReportView"/> with its presenter over a <see cref="ValidationReportManager"/>
    /// built from the errors and the report files (either may be null).
    /// </summary>
    public class ValidationReportForm : Form
    {
        private readonly ValidationReportPresenter _presenter;

        public ValidationReportForm(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType,
            IList<UploadValidationErrorMessage> errors,
            IDictionary<string, byte[]> errorReportDictionary,
            string reportPath,
            Icon icon)
        {
            Name = "ValidationReportForm";
            Text = "Validation Report";
            Icon = icon;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(1200, 500);

            // The view is placed on the form before the presenter fills it, so its file list binds
            // through the form's binding context.
            var view = new ValidationReportView { Name = "validationReportView", Dock = DockStyle.Fill };
            Controls.Add(view);

            _presenter = new ValidationReportPresenter(view,
                new ValidationReportManager(postOfficeEnvironmentType, errors, errorReportDictionary),
                postOfficeEnvironmentType,
                reportPath);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _presenter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
