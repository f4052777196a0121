/*
 * Describes one activity of a claim, adding its identifier, encounter, start date, and total and
 * per-unit gross, patient share and net amounts to BaseActivity. It also holds a prior
 * authorization, a payment amount and a failure reason with its description.
 */
using System;
using System.Data.Linq.Mapping;
using Galvelin.Submission.PRIROTIA.Enums;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class ClaimActivity : BaseActivity
    {
        [Column(Name = "ActivityID")]
        public string Id
        {
            get; 
            set;
        }

        /// <summary>
        /// The column name differs from the property name, so ColumnAttributeTypeMapper needs this
        /// attribute to fill EncounterId.
        /// </summary>
        [Column(Name = "fkActivityEncounterID")]
        public string EncounterId
        {
            get; 
            set;
        }

        [Column(Name = "ActivityStartDate")]
        public DateTime StartDate
        {
            get; 
            set;
        }

        public decimal ActivityGross
        {
            get; 
            set;
        }

        public decimal ActivityUnitGross
        {
            get; 
            set;
        }

        public decimal ActivityPatientShare
        {
            get; 
            set;
        }

        public decimal ActivityUnitPatientShare
        {
            get; 
            set;
        }

        public decimal ActivityNet
        {
            get; 
            set;
        }

        public decimal ActivityUnitNet
        {
            get; 
            set;
        }

        public string PriorAuthorizationID
        {
            get; 
            set;
        }

        public decimal PaymentAmount
        {
            get; 
            set;
        }

        /// <summary>
        /// FailureReason is an enum value, and FailureDescription holds separate free text that
        /// nothing here keeps consistent with it.
        /// </summary>
        public FailureReason FailureReason
        {
            get; set;
        }

        public string FailureDescription
        {
            get; set;
        }
    }
}
