/*
 * Carries a file name, its raw bytes and the encoding of those bytes.
 */
using System.Text;

namespace Galvelin.Connectivity.Core.Entities
{
    internal class WolverineValidationRequest
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public Encoding ContentEncoding { get; set; }
    }
}
