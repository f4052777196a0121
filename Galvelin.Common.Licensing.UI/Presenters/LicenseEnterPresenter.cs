/*
 * Presenter for the license entry view. On the view's Initialize event it loads the stored key
 * into the view and validates it. On ValidateLicense it first saves the key the user typed, then
 * validates. Validation runs on a background task, and the result is applied to the view on the
 * synchronization context that is current when Validate is called. Dispose unsubscribes both
 * handlers from the view.
 */
using System;
using System.Threading.Tasks;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Licensing.UI.Entities;
using Galvelin.Common.Licensing.UI.WinForms.Views.Contracts;

namespace Galvelin.Common.Licensing.UI.Presenters
{
	public class LicenseEnterPresenter : IDisposable
	{
		public LicenseEnterPresenter(ILicenseEnterView licenseView, ILicenseManager licenseManager, string productName)
		{
			_licenseView = licenseView;
			_licenseManager = licenseManager;
			_licenseView.SetProductName(productName);
			_licenseView.ValidateLicense += OnValidateLicenseHandler;
			_licenseView.Initialize += OnInitializeHandler;
		}

		public void Dispose()
		{
			ReleaseEvents();
		}

		private Task OnInitializeHandler()
		{
			LicenseInfo licenseInfo = _licenseManager.LicenseInfoProvider.GetLicenseInfo();
			_licenseView.LicenseKey = licenseInfo.LicenseKey;
			return Validate(null);
		}

		/// <summary>
		/// In update mode the new trimmed key is saved with the stored organization licenses and
		/// last server check. The trusted-customer flag survives only if the trimmed key equals the
		/// stored one. The stored info is passed on so that a failed validation can restore it.
		/// Outside update mode only the key is saved.
		/// </summary>
		private Task OnValidateLicenseHandler()
		{
			LicenseInfo previousLicenseInfo = null;
			if (_licenseView.IsUpdateMode)
			{
				previousLicenseInfo = _licenseManager.LicenseInfoProvider.GetLicenseInfo();
				_licenseManager.LicenseInfoProvider.SaveLicenseInfo(new LicenseInfo
				{
					LicenseKey = _licenseView.LicenseKey?.Trim(),
					OrganizationLicenses = previousLicenseInfo.OrganizationLicenses,
					LastServerCheck = previousLicenseInfo.LastServerCheck,
					IsTrustedCustomer = (_licenseView.LicenseKey?.Trim() == previousLicenseInfo.LicenseKey && previousLicenseInfo.IsTrustedCustomer)
				});
			}
			else
			{
				_licenseManager.LicenseInfoProvider.SaveLicenseInfo(new LicenseInfo
				{
					LicenseKey = _licenseView.LicenseKey?.Trim()
				});
			}
			return Validate(previousLicenseInfo);
		}

		private void ReleaseEvents()
		{
			_licenseView.ValidateLicense -= OnValidateLicenseHandler;
			_licenseView.Initialize -= OnInitializeHandler;
		}

		private Task Validate(LicenseInfo previousLicenseInfo = null)
		{
			return Task<ValidationResult>.Factory.StartNew(() => _licenseManager.Validate(true, true)).ContinueWith(delegate (Task<ValidationResult> task)
			{
				// The checks run in order, so an expired result shows Broken even if it is also
				// trial or valid. Only a valid, non-trial, non-expired result gets the activation
				// text, and a non-empty result Message then replaces that text.
				if (task.Result.IsExpired)
				{
					_licenseView.StatusPicture = ValidationStatusIconsEnum.Broken;
				}
				else if (task.Result.IsTrial)
				{
					_licenseView.StatusPicture = ValidationStatusIconsEnum.Warning;
				}
				else if (task.Result.IsValid)
				{
					_licenseView.StatusPicture = ValidationStatusIconsEnum.Ok;
					_licenseView.StatusMessage = LICENSE_IS_ACTIVATED;
				}
				else
				{
					// A failed key in update mode writes the previous license info back and shows
					// its key and licenses again, so a rejected key does not replace the stored
					// one.
					if (_licenseView.IsUpdateMode && previousLicenseInfo != null)
					{
						_licenseManager.LicenseInfoProvider.SaveLicenseInfo(previousLicenseInfo);
						_licenseView.LicenseKey = previousLicenseInfo.LicenseKey;
						_licenseView.OrganizationLicenses = previousLicenseInfo.OrganizationLicenses;
					}
					_licenseView.StatusPicture = ValidationStatusIconsEnum.Error;
				}
				if (!string.IsNullOrWhiteSpace(task.Result.NewLicenseKey))
				{
					_licenseView.LicenseKey = task.Result.NewLicenseKey.Trim();
				}
				if (!string.IsNullOrWhiteSpace(task.Result.Message))
				{
					_licenseView.StatusMessage = task.Result.Message;
				}
				_licenseView.IsValid = task.Result.IsValid;
				// In update mode, organization licenses from a failed result are not shown, so the
				// restored ones stay visible.
				if (!_licenseView.IsUpdateMode || task.Result.IsValid)
				{
					_licenseView.OrganizationLicenses = task.Result.OrganizationLicenses;
				}
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private static readonly string LICENSE_IS_ACTIVATED = "Your license is now activated";

		private readonly ILicenseEnterView _licenseView;

		private readonly ILicenseManager _licenseManager;
	}
}
