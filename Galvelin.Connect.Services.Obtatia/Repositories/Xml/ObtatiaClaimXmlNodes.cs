using Galvelin.Connect.Services.Repositories.Xml;

namespace Galvelin.Connect.Services.Obtatia.Repositories.Xml
{
	/// <summary>
	/// Adds the OBTATIA-only Weight tag to the shared claim node names.
	/// </summary>
	public class ObtatiaClaimXmlNodes : ClaimXmlNodes
	{
		public const string NODE_WEIGHT = "Weight";
	}
}
