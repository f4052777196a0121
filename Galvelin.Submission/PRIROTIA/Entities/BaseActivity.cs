/*
 * Holds the fields shared by activity records, such as type, code, clinicians, quantity and
 * dispensing details, on top of the audit and payer fields of BaseActivity's base class.
 */
using System;
using System.Data.Linq.Mapping;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class BaseActivity : BaseControlledItem
    {
        /// <summary>
        /// The Column names let ColumnAttributeTypeMapper fill Type and Code from the ActivityType
        /// and ActivityCode columns.
        /// </summary>
        [Column(Name = "ActivityType")]
        public string Type
        {
            get; 
            set;
        }

        [Column(Name = "ActivityCode")]
        public string Code { get; set; }

        public string Clinician { get; set; }

        public string OrderingClinician { get; set; }

        public decimal Quantity { get; set; }

        public string RxNumber { get; set; }

        public int? FillCounter { get; set; }

        public decimal? DispensedAmount { get; set; }

        public string DispensedCode { get; set; }

        public decimal? DispensedQuantity { get; set; }

        public string DispensedOrderingClinician { get; set; }
    }
}
