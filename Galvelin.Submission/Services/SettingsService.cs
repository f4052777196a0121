
/*
 * Exposes the VAT TRN from application settings as a read-write property; the setter does not
 * save.
 */
namespace Galvelin.Submission.Services
{
    using AppSettings = Galvelin.Submission.AppSettings.Settings;
    public class SettingsService : Interfaces.ISettingsService
    {
        public string VatTrn
        {
            get { return AppSettings.Default.VatTrn; }
            set { AppSettings.Default.VatTrn = value; }
        }
    }
}
