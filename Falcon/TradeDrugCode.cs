/*
 * DefaultCode entry for drug codes. It adds a generic code and name, a status enum, dosage form,
 * strength, package, manufacturer and agent names, an insurance plan and a publish date. It also
 * adds four optional decimals for quantity, pharmacy price, unit price and unit pharmacy price,
 * which sit beside the inherited Price.
 */
namespace Falcon
{
    using System;

    using Galvelin.Common;

    public class TradeDrugCode : DefaultCode
    {
        public string GalvelinCode { get; set; }

        public string GenericCode { get; set; }

        public string GenericName { get; set; }

        public CodeStatusEnum Status { get; set; }

        public string DosageForm { get; set; }

        public string Strength { get; set; }

        public DateTime? PublishDate { get; set; }

        public Decimal? Quantity { get; set; }

        public Decimal? PharmacyPrice { get; set; }

        public Decimal? UnitPrice { get; set; }

        public Decimal? UnitPharmacyPrice { get; set; }

        public string Package { get; set; }

        public string ManufacturerName { get; set; }

        public string AgentName { get; set; }

        public string InsurancePlan { get; set; }
    }
}
