/*
 * Expiry-warning view that reuses PurchaseHandler and sets the product name together with the
 * remaining days.
 */
namespace Galvelin.Common.Licensing.UI.WinForms.Views.Contracts
{
    public interface ILicenseExpiryWarningView
    {
    	event PurchaseHandler Purchase;
    	void SetNameAndRemainingDays(string productName, int daysLeft);
    }
}
