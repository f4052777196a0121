/*
 * Contract that builds a PostOfficeFile from a transaction and a caller product name, optionally
 * also taking an original transaction, which defaults to null.
 */
using Galvelin.Common.Primitives;
using Galvelin.Connect.Transactions;
using Galvelin.Connect.Services.Extensions;

namespace Galvelin.Connect.Services.Repositories.Xml.Generators
{
    public interface IXmlGeneratorFactory
    {
        PostOfficeFile GetPostOfficeFile(PostOfficeTransaction transaction, string callerProductName, PostOfficeTransaction originalTransaction = null);
    }
}
