/*
 * Contract that turns raw XML bytes into a repair result holding a status and content.
 */
namespace Galvelin.Connect.Services.Common.Contracts
{
    public interface IXmlRepairer
    {
        XmlRepairResponse TryRepair(byte[] content);
    }
}
