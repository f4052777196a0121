/*
 * One line of a claim or authorization under a root object. It holds codes, clinicians, dates,
 * type and amounts, each as a Sourceable pair of source text and parsed value, plus the
 * observations attached to it. AddObservation links each child back to this activity through its
 * Parent and then appends it.
 */
using System;
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Activity : TransactionObjectBase
    {
        public RootObject Parent { get; set; }
        public Sourceable<string, string> Id { get; set; }
        public Sourceable<string, string> Code { get; set; }
        public Sourceable<string, string> OrderingClinician { get; set; }
        public Sourceable<string, string> Clinician { get; set; }
        public Sourceable<string, string> PriorAuthorizationId { get; set; }
        public Sourceable<string, string> DenialCode { get; set; }
        public Sourceable<string, DateTime?> Start { get; set; }
        public Sourceable<string, ActivityTypeEnum> Type { get; set; }
        public Sourceable<string, decimal?> Quantity { get; set; }
        public Sourceable<string, decimal?> Net { get; set; }
        public Sourceable<string, decimal?> List { get; set; }
        public Sourceable<string, decimal?> Gross { get; set; }
        public Sourceable<string, decimal?> PatientShare { get; set; }
        public Sourceable<string, decimal?> PaymentAmount { get; set; }
        public IList<Observation> Observations { get; set; }

        public Activity()
        {
            // Starts with an empty list so a new activity can be added to or queried at once; the
            // public setter can still set it to null later.
            this.Observations = new List<Observation>();
        }

        public int AddObservation(Observation observation)
        {
            observation.ThrowIfNull("observation", "Observation must be specified.");

            // Recreates the list if a caller set Observations to null.
            if (this.Observations == null)
            {
                this.Observations = new List<Observation>();
            }

            observation.Parent = this;
            this.Observations.Add(observation);

            // Returns the count after adding, which is the 1-based position of the new
            // observation.
            return this.Observations.Count;
        }

        public bool HasObservation()
        {
            // With the null-conditional, a null list compares as false instead of throwing.
            return this.Observations?.Count > 0;
        }
    }
}
