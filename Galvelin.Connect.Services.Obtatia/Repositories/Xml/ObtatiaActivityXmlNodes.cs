using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
	/// <summary>
	/// OBTATIA activity tag names for prescription details added to the shared activity node names.
	/// </summary>
	public class ObtatiaActivityXmlNodes : ActivityXmlNodes
	{
		public const string NODE_DURATION = "Duration";
		public const string NODE_REFILLS = "Refills";
		/// <summary>
		/// The tag value is spelled "RoutOfAdmin" exactly; matching is case- and
		/// spelling-sensitive, so it must stay as the file uses it.
		/// </summary>
		public const string NODE_ROUTE_OF_ADMINISTRATION = "RoutOfAdmin";
		public const string NODE_INSTRUCTIONS = "Instructions";
		public const string NODE_FREQUENCY = "Frequency";
		public const string NODE_UNIT_PER_FREQUENCY = "UnitPerFrequency";
		public const string NODE_FREQUENCY_VALUE = "FrequencyValue";
		public const string NODE_FREQUENCY_TYPE = "FrequencyType";
	}
}
