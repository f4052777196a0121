namespace Galvelin.Connect.Entities
{
    /// <summary>
    /// Where a claim's electronic medical invoice is sent: the patient and the VAT number.
    /// </summary>
    public class ElectronicMedicalInvoice
    {
        public string ClaimId { get; set; }
        public string PatientName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string VatTrn { get; set; }
    }
}
