/*
 * Models a prescription-style activity that belongs to an ObtatiaRootObject and owns
 * ObtatiaObservation children. Parent and Observations re-expose base members under the OBTATIA
 * types. AddObservation links each observation back to the activity before storing it.
 */
using System.Collections.Generic;
using Galvelin.Common.Entities;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    /// <summary>
    /// Activity inside a OBTATIA root object. It adds prescription fields such as duration, refills and
    /// frequency, and holds typed observations.
    /// </summary>
    public class ObtatiaActivity : Activity
    {
        public new ObtatiaRootObject Parent
        {
            get { return (ObtatiaRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, decimal?> Duration { get; set; }
        public Sourceable<string, decimal?> Refills { get; set; }
        public Sourceable<string, string> RouteOfAdministration { get; set; }
        public Sourceable<string, string> Instructions { get; set; }
        public Sourceable<string, decimal?> UnitPerFrequency { get; set; }
        public Sourceable<string, decimal?> FrequencyValue { get; set; }
        public Sourceable<string, FrequencyTypeEnum> FrequencyType { get; set; }
        /// <summary>
        /// Both accessors convert through CastList between Observation and ObtatiaObservation, and
        /// base.Observations remains the stored list.
        /// </summary>
        public new IList<ObtatiaObservation> Observations
        {
            get { return base.Observations.CastList<Observation, ObtatiaObservation>(); }
            set { base.Observations = value.CastList<ObtatiaObservation, Observation>(); }
        }

        public ObtatiaActivity()
            : base()
        {
            this.Observations = new List<ObtatiaObservation>();
        }

        /// <summary>
        /// Sets Parent before adding, so observation.Parent returns this activity. Returns the
        /// count after the add, e.g. 1 for the first observation on a new activity. A null list is
        /// replaced with an empty one first.
        /// </summary>
        public int AddObservation(ObtatiaObservation observation)
        {
            observation.ThrowIfNull("observation", "Observation must be specified.");

            if (this.Observations == null)
            {
                this.Observations = new List<ObtatiaObservation>();
            }

            observation.Parent = this;
            this.Observations.Add(observation);

            return this.Observations.Count;
        }
    }
}
