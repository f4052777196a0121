/*
 * Contract that turns a parsed XML document into one PostOfficeTransaction.
 */
using System.Xml.Linq;
using Galvelin.Connect.Transactions;

namespace Galvelin.Connect.Services.Repositories.Xml
{
    public interface IXmlRepository
    {
        PostOfficeTransaction ParseXml(XDocument xmlDocument);
    }
}
