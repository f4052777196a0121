/*
 * Exposes the VAT TRN value as a read-write string.
 */
namespace Galvelin.Submission.Services.Interfaces {
    using AppSettings;
    using Connect.Transactions;
    using Entities;

    public interface ISettingsService {
        string VatTrn { get; set; }
    }
}
