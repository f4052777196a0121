/*
 * Holds the tag names for an Establishment element and its entity type, entity ID, contact number
 * and email, without a shared base class.
 */
using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
	public class ObtatiaEstablishmentXmlNodes
	{
		public const string NODE_ESTABLISHMENT = "Establishment";
		public const string NODE_ENTITY_TYPE = "EntityType";
		public const string NODE_ENTITY_ID = "EntityID";
		public const string NODE_CONTACT_NUMBER = "ContactNumber";
		public const string NODE_EMAIL = "Email";
	}
}
