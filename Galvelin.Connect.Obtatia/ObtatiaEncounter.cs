using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    public class ObtatiaEncounter : Encounter
    {
        /// <summary>
        /// The cast throws if base.Parent is not a ObtatiaRootObject.
        /// </summary>
        public new ObtatiaRootObject Parent
        {
            get { return (ObtatiaRootObject)base.Parent; }
            set { base.Parent = value; }
        }
        public Sourceable<string, ObtatiaEncounterStartTypeEnum> StartType { get; set; }
    }
}
