/*
 * Shows the validation errors held by a report manager in a view. On construction it subscribes to
 * the view's file-selection and save events, gives the view the save path, the distinct report
 * file names and the full error list, then initializes it for the environment type. Choosing a
 * file name filters the grid, and saving writes the report through the manager and stores the
 * returned full path in the view. Dispose removes both handlers.
 */
using System;
using System.Linq;
using System.IO;
using Galvelin.Connect;
using Galvelin.Connectivity.UI.ViewServiceLayer.Model;
using Galvelin.Connectivity.UI.ViewServiceLayer.Resources;
using Galvelin.Connectivity.UI.ViewServiceLayer.Views;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Presenters
{
    /// <summary>A presenter between <see cref="IValidationReportView"/> and <see cref="IValidationReportManager"/>.</summary>
    public class ValidationReportPresenter : IDisposable
    {
        private readonly IValidationReportView _view;
        private readonly IValidationReportManager _model;

        public ValidationReportPresenter(IValidationReportView view,
            IValidationReportManager model,
            PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType,
            string reportFilePath)
        {
            _view = view;
            _model = model;
            _view.SelectedFileNameChanged += OnSelectedFileNameChanged;
            _view.SaveReport += OnSaveReportHandler;

            _view.SavedReportPath = reportFilePath;

            // Names are compared without their directory, so errors from "a/x.csv" and "b/x.csv"
            // share a single "x.csv" entry.
            var reportFileNames = _model.Errors
                .Select(x => Path.GetFileName(x.FileName))
                .Distinct()
                .ToList();

            _view.AddFileNames(reportFileNames);
            _view.UpdateGrid(_model.Errors);
            _view.Initialize(postOfficeEnvironmentType);
        }

        /// <summary>Free up resources.</summary>
        public void Dispose()
        {
            _view.SelectedFileNameChanged -= OnSelectedFileNameChanged;
            _view.SaveReport -= OnSaveReportHandler;
        }

        /// <summary>The method that handles when the save report event is occourd</summary>
        private void OnSaveReportHandler()
        {
            _view.SavedReportFullPath = _model.SaveValidationReport(_view.SaveFileName, _view.SavedReportPath);
        }

        /// <summary>The method that handles when the current file name changed event is occourd</summary>
        private void OnSelectedFileNameChanged()
        {
            // The AllFiles entry shows every error unfiltered. Any other choice keeps only the
            // errors whose file name, without its directory, matches it exactly.
            _view.UpdateGrid(_view.SelectedFileName != ValidationReportResources.AllFiles
                ? _model.Errors.Where(x => Path.GetFileName(x.FileName) == _view.SelectedFileName).ToList()
                : _model.Errors);
        }
    }
}
