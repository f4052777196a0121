/*
 * Validation report screen: lists file names, shows errors in a grid, raises events on selection
 * change and save requests, and holds the saved report's path and full path.
 */
using System.Collections.Generic;
using Galvelin.Connect;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    public delegate void VoidHandler();

    public interface IValidationReportView
    {
        string SelectedFileName { get; }
        string SaveFileName { get; }

        event VoidHandler SelectedFileNameChanged;
        event VoidHandler SaveReport;

        string SavedReportPath { get; set; }
        string SavedReportFullPath { get; set; }

        void Initialize(PostOfficeEnvironmentTypeEnum postOfficeEnvironmentType);

        void AddFileNames(IList<string> fileNames);
        void UpdateGrid(IList<UploadValidationErrorMessage> errors);
    }
}
