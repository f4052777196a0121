using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.UI.ViewServiceLayer.Views
{
    /// <summary>
    /// Settings view that edits one post office login.
    /// </summary>
    public interface IEditLoginView : ISettingsView<PostOfficeLogin>
    {
    }
}
