/*
 * Adds the DOH start type and the payer eligibility identifier to an Encounter, and retypes Parent
 * as DohRootObject.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohEncounter : Encounter
    {
        public new DohRootObject Parent
        {
            get { return (DohRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, DohEncounterStartTypeEnum> StartType { get; set; }
        public Sourceable<string, string> EligibilityIdPayer { get; set; }
    }
}
