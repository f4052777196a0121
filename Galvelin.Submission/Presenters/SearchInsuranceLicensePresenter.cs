/*
 * Runs a payer-license search for its view and reports the license the user picks to the caller
 * through a callback. A search replaces the view's list with one InsuranceLicense built from the
 * code and description GetCode returns, or with an empty list when GetCode returns null. A
 * selection passes the view's SelectedLicense to the callback. Dispose detaches both view
 * handlers.
 */
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.UI.Views;
using System;
using System.Collections.Generic;

namespace Galvelin.Submission.Presenters
{
    public class SearchInsuranceLicensePresenter : IDisposable
    {
        private ISearchInsuranceLicenseView _searchInsuranceLicenseView;
        private readonly Action<InsuranceLicense> _callback;

        public SearchInsuranceLicensePresenter(ISearchInsuranceLicenseView searchInsuranceLicenseView, Action<InsuranceLicense> callback)
        {
            _searchInsuranceLicenseView = searchInsuranceLicenseView;
            _callback = callback;
            _searchInsuranceLicenseView.SearchInsuranceLicense += OnSearchInsuranceLicenseHandler;
            _searchInsuranceLicenseView.SelectInsuranceLicense += OnSelectInsuranceLicenseHandler;
        }

        private void OnSelectInsuranceLicenseHandler()
        {
            _callback(_searchInsuranceLicenseView.SelectedLicense);
        }

        private void OnSearchInsuranceLicenseHandler(string searchString)
        {
            var code = Falcon.Shafafiya.PayerLicensesRepository.GetCode(searchString);
            // Both branches assign a new list, so a search with no match clears earlier results
            // rather than leaving them on screen.
            this._searchInsuranceLicenseView.InsuranceLicenses = code == null
                ? new List<InsuranceLicense>()
                : new List<InsuranceLicense>
                {
                    new InsuranceLicense()
                    {
                        License = code.Code,
                        Name = code.Description,
                    }
                };
        }

        public void Dispose()
        {
            this._searchInsuranceLicenseView.SearchInsuranceLicense -= OnSearchInsuranceLicenseHandler;
            this._searchInsuranceLicenseView.SelectInsuranceLicense -= OnSelectInsuranceLicenseHandler;
        }
    }
}
