/*
 * Opens a modal insurance license search form for each of the three search requests and passes the
 * caller's callback through to the form. The overloads differ only in what starting search text
 * the form gets: none, the given criteria, or the license of the given entity.
 */
using System;
using Galvelin.Common.UI.WinForms.Controls.Contracts;
using Galvelin.Submission.PRIROTIA.Entities;
using Galvelin.Submission.UI.Forms;

namespace Galvelin.Submission.PRIROTIA.Services
{
    public class SearchPayerStrategy : ISearchEntityStrategy
    {
        public void SearchEntity(IMdiForm mdiParent, Action<object> callback, string[] parameters = null)
        {
            using (var form = new SearchInsuranceLicenseForm(callback))
            {
                // ShowDialog blocks until the form closes, and the using block then disposes the
                // form.
                form.ShowDialog();
            }
        }

        public void SearchEntity(IMdiForm mdiParent, Action<object> callback, string searchCriteria, string[] parameters = null)
        {
            // The search criteria go to the form together with the callback.
            using (var form = new SearchInsuranceLicenseForm(callback, searchCriteria))
            {
                form.ShowDialog();
            }
        }

        public void SearchEntity(IMdiForm mdiParent, Action<object> callback, object entity, string[] parameters = null)
        {
            // Anything other than an InsuranceLicense, including null, throws before any form is
            // shown.
            if (!(entity is InsuranceLicense item))
            {
                throw new ArgumentException("Invalid entity type");
            }

            // treat partial insurance license as simple search by insurance license
            using (var form = new SearchInsuranceLicenseForm(callback, item.License))
            {
                form.ShowDialog();
            }
        }
    }
}
