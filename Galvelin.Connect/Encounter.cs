using System;
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class Encounter : TransactionObjectBase
    {
        /// <summary>
        /// Set by DohRootObject.AddEncounter; direct list adds leave it null.
        /// </summary>
        public RootObject Parent { get; set; }
        public Sourceable<string, string> FacilityId { get; set; }
        public Sourceable<string, string> PatientId { get; set; }
        public Sourceable<string, string> TransferSource { get; set; }
        public Sourceable<string, string> TransferDestination { get; set; }
        public Sourceable<string, EncounterTypeEnum> Type { get; set; }
        public Sourceable<string, DateTime?> Start { get; set; }
        public Sourceable<string, DateTime?> End { get; set; }
        public Sourceable<string, EncounterEndTypeEnum> EndType { get; set; }
    }
}
