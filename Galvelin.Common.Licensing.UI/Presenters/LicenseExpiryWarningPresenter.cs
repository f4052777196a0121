/*
 * Presenter for the expiry warning view: it passes the product name and remaining days to the view
 * once at construction, and opens the URL from the view's Purchase event with Process.Start until
 * Dispose unsubscribes the handler.
 */
using System;
using System.Diagnostics;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;

namespace Galvelin.Common.Licensing.UI.Presenters
{
	public class LicenseExpiryWarningPresenter : IDisposable
	{
		public LicenseExpiryWarningPresenter(ILicenseExpiryWarningView licenseExpiryWarningView, string productName, int daysLeft)
		{
			_licenseExpiryWarningView = licenseExpiryWarningView;
			_licenseExpiryWarningView.SetNameAndRemainingDays(productName, daysLeft);
			_licenseExpiryWarningView.Purchase += OnPurchaseHandler;
		}

		public void Dispose()
		{
			_licenseExpiryWarningView.Purchase -= OnPurchaseHandler;
		}

		private void OnPurchaseHandler(string url)
		{
			Process.Start(url);
		}

		private readonly ILicenseExpiryWarningView _licenseExpiryWarningView;
	}
}
