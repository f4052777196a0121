/*
 * Mutable holder linking an Observation to a claim id and a ToLastActivity flag.
 */
using Galvelin.Connect;

namespace Galvelin.Submission.Entities
{
    public class CustomObservation
    {
        public string ClaimId;
        public bool ToLastActivity;
        public Observation Observation;
    }
}
