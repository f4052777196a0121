/*
 * Three outcomes of a file upload: not processed, succeeded, failed.
 */
namespace Galvelin.Connectivity.UI.ViewServiceLayer.ViewModel
{
    public enum UploadStatusEnum { NotProcessed, Success, Failed };
}
