/*
 * Runs the license check with its dialogs and returns whether the caller may continue. Validation
 * runs on a background task behind a modal wait form, and the outcome is read from the manager's
 * LastValidationResult, not from the task. Cancelling any dialog, or leaving the license entry
 * form without OK, makes Validate return false.
 */
using System;
using System.Threading.Tasks;
using Galvelin.Common.Licensing.Entities;
using Galvelin.Common.Licensing.Services.Contracts;
using Galvelin.Common.Licensing.UI.Services.Contracts;
using Galvelin.Common.Licensing.UI.WinForms;
using Galvelin.Common.UI.WinForms;

namespace Galvelin.Common.Licensing.UI.Services
{
	public class ValidationLicenseService : IValidationLicenseService
	{
		public ValidationLicenseService(ILicenseManager licenseManager, string productName = null, Action settingsAction = null)
		{
			_licenseManager = licenseManager;
			_settingsAction = settingsAction;
			_productName = productName;
		}

		public bool Validate()
		{
			using (WaitForm waitForm = new WaitForm(Task<ValidationResult>.Factory.StartNew(delegate ()
			{
				return _licenseManager.Validate(false, false);
			}), null))
			{
				waitForm.ShowDialog();
			}
			ValidationResult lastValidationResult = _licenseManager.LastValidationResult;
			if (lastValidationResult.IsValid)
			{
				// A valid license with 15 or fewer remaining days gets the warning: 15 days shows
				// it, while 16 returns true directly. From the warning, the entry form opens only
				// if the user chose EnterLicense.
				if (lastValidationResult.RemainingDays <= 15)
				{
					// The product name given to the constructor is used unless it is null or
					// whitespace, in which case the manager's product name is used.
					using (LicenseExpiryWarningForm licenseExpiryWarningForm = new LicenseExpiryWarningForm(string.IsNullOrWhiteSpace(_productName) ? _licenseManager.ProductInfo.Name : _productName, lastValidationResult.RemainingDays))
					{
						if (licenseExpiryWarningForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
						{
							return false;
						}
						if (licenseExpiryWarningForm.EnterLicense && !OpenLicenseEnterForm(string.IsNullOrWhiteSpace(_productName) ? _licenseManager.ProductInfo.Name : _productName))
						{
							return false;
						}
					}
				}
			}
			else
			{
				// An invalid license shows the expired form and then, unless that form is
				// cancelled, always the entry form.
				using (LicenseExpiredForm licenseExpiredForm = new LicenseExpiredForm(string.IsNullOrWhiteSpace(_productName) ? _licenseManager.ProductInfo.Name : _productName))
				{
					if (licenseExpiredForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					{
						return false;
					}
					if (!OpenLicenseEnterForm(string.IsNullOrWhiteSpace(_productName) ? _licenseManager.ProductInfo.Name : _productName))
					{
						return false;
					}
				}
			}
			return true;
		}

		private bool OpenLicenseEnterForm(string productName)
		{
			using (LicenseEnterForm licenseEnterForm = new LicenseEnterForm(_licenseManager, productName, false, _settingsAction))
			{
				return licenseEnterForm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
			}
		}

		private readonly ILicenseManager _licenseManager;
		private readonly Action _settingsAction;
		private readonly string _productName;
	}
}
