/*
 * Contract for finding the text encoding of a byte buffer, from a byte order mark alone or by full
 * detection.
 */
using System.Text;

namespace Galvelin.Connect.Services.Common.Contracts
{
    public interface IEncodingHelper
    {
        Encoding CheckBom(byte[] buffer);

        Encoding DetectEncoding(byte[] buffer);
    }
}
