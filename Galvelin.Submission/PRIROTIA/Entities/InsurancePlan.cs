/*
 * An insurance plan with a name, whose InsurancePlanID column maps onto Id.
 */
using System.Data.Linq.Mapping;

namespace Galvelin.Submission.PRIROTIA.Entities
{
    public class InsurancePlan : BaseControlledItem
    {
        [Column(Name = "InsurancePlanID")]
        public string Id
        {
            get; 
            set;
        }

        public string PlanName
        {
            get; 
            set;
        }
    }
}
