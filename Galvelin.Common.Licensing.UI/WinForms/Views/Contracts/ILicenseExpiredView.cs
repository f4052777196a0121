/*
 * Expired-license view with a settable product name and a URL-carrying Purchase event.
 */
namespace Galvelin.Common.Licensing.UI.WinForms.Views.Contracts
{
    public interface ILicenseExpiredView
    {
        event PurchaseHandler Purchase;
    	string ProductName { get; set; }
    }

    public delegate void PurchaseHandler(string url);
}
