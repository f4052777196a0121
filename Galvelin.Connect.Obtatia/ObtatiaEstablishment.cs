/*
 * Holds contact and entity details for an establishment linked to an ObtatiaMember.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia
{
    /// <summary>
    /// Establishment attached to a member through ObtatiaMember.AddEstablishment.
    /// </summary>
    public class ObtatiaEstablishment : TransactionObjectBase
    {
        /// <summary>
        /// A plain property, not tied to any base parent; AddEstablishment sets it.
        /// </summary>
        public ObtatiaMember Parent { get; set; }
        public Sourceable<string, EstablishmentEntityTypeEnum> EntityType { get; set; }
        public Sourceable<string, string> EntityId { get; set; }
        public Sourceable<string, string> ContactNumber { get; set; }
        public Sourceable<string, string> Email { get; set; }
    }
}
