/*
 * Extends Activity with VAT fields. It also gives typed views of the inherited Parent and
 * Observations, so callers work with DohRootObject and DohObservation without casting.
 */
using System.Collections.Generic;
using Galvelin.Common.Extensions;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohActivity : Activity
    {
        public new DohRootObject Parent
        {
            // The cast throws InvalidCastException if the base Parent holds a plain RootObject;
            // null passes through.
            get { return (DohRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, decimal?> Vat { get; set; }
        public Sourceable<string, decimal?> VatPercent { get; set; }
        public new IList<DohObservation> Observations
        {
            get { return base.Observations.CastList<Observation, DohObservation>(); }
            set { base.Observations = value.CastList<DohObservation, Observation>(); }
        }

        public DohActivity()
            : base()
        {
            // Replaces the base list made by the Activity constructor, going through the typed
            // setter.
            this.Observations = new List<DohObservation>();
        }

        /// <summary>
        /// Hides the base AddObservation for DohObservation arguments; a call with a plain
        /// Observation still resolves to the base method.
        /// </summary>
        public int AddObservation(DohObservation observation)
        {
            observation.ThrowIfNull("observation", "Observation must be specified.");

            if (this.Observations == null)
            {
                this.Observations = new List<DohObservation>();
            }

            observation.Parent = this;
            this.Observations.Add(observation);

            return this.Observations.Count;
        }
    }
}
