/*
 * Presenter for the license-expired view: it sets the product name once at construction and opens
 * the URL from the view's Purchase event with Process.Start until Dispose unsubscribes the
 * handler.
 */
using System;
using System.Diagnostics;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;

namespace Galvelin.Common.Licensing.UI.Presenters
{
	public class LicenseExpiredPresenter : IDisposable
	{
		public LicenseExpiredPresenter(ILicenseExpiredView licenseExpiredView, string productName)
		{
			_licenseExpiredView = licenseExpiredView;
			_licenseExpiredView.ProductName = productName;
			_licenseExpiredView.Purchase += OnPurchaseHandler;
		}

		public void Dispose()
		{
			_licenseExpiredView.Purchase -= OnPurchaseHandler;
		}

		private void OnPurchaseHandler(string url)
		{
			Process.Start(url);
		}

		private readonly ILicenseExpiredView _licenseExpiredView;
	}
}
