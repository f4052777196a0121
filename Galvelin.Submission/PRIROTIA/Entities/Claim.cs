/*
 * Represents one claim with its amounts, processing status and attached encounter, patient,
 * activities and diagnoses, inheriting audit and payer fields from BaseControlledItem.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Galvelin.Connect;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class Claim : BaseControlledItem
    {
        /// <summary>
        /// Maps the ClaimID column onto Id for ColumnAttributeTypeMapper.
        /// </summary>
        [Column(Name = "ClaimID")]
        public string Id
        {
            get; set;
        }

        public string SequenceNumber
        {
            get; set;
        }

        public string ReceiverId
        {
            get; set;
        }

        public decimal Gross
        {
            get; set;
        }

        public decimal PatientShare
        {
            get; set;
        }

        public decimal Net
        {
            get; set;
        }

        /// <summary>
        /// A new claim starts as ReadyForGeneration until another status is assigned.
        /// </summary>
        public StatusEnum Status { get; set; } = StatusEnum.ReadyForGeneration;

        public string StatusDescription { get; set; }

        public Encounter Encounter { get; set; }

        public Patient Patient { get; set; }

        public IList<ClaimActivity> Activities { get; set; }

        public IList<Diagnosis> Diagnoses { get; set; }

        public DateTime? LastSubmissionDate { get; set; }

        public string TransactionUniqueId { get; set; }
    }
}
