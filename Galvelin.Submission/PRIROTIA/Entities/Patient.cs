/*
 * Represents a patient with record, identity and insurance identifiers, a first and last name, and
 * an optional InsurancePlan object.
 */
using System.Data.Linq.Mapping;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class Patient : BaseControlledItem
    {
        [Column(Name = "PatientID")]
        public string Id { get; set; }

        public string Mrn { get; set; }

        public string EmiratesIdNumber { get; set; }

        public string InsuranceMemberId { get; set; }

        public string InsurancePlanId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public InsurancePlan InsurancePlan { get; set; }

        /// <summary>
        /// Joins the names with one space, so a null LastName leaves a trailing space, e.g. "First
        /// ". ToString returns this value.
        /// </summary>
        public string FullName => $"{FirstName} {LastName}";

        public override string ToString()
        {
            return FullName;
        }
    }
}
