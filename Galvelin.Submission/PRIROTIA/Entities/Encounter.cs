/*
 * Represents an encounter with its type, optional start and end dates, start and end types, and
 * the patient and claim it refers to.
 */
using System.Data.Linq.Mapping;
using System;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class Encounter : BaseControlledItem
    {
        [Column(Name = "EncounterID")]
        public string Id
        {
            get; set;
        }

        public string Type
        {
            get; set;
        }

        public DateTime? StartDate
        {
            get; 
            set;
        }

        public DateTime? EndDate
        {
            get; 
            set;
        }

        public string StartType
        {
            get; set;
        }

        public string EndType
        {
            get; set;
        }

        /// <summary>
        /// PatientId is an int while Patient.Id is a string, so matching them requires a
        /// conversion.
        /// </summary>
        public int PatientId
        {
            get; set;
        }

        public string ClaimId
        {
            get; set;
        }
    }
}
