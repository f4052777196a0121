/*
 * One DxInfo indicator of a DohDiagnosis, holding its type and code as Sourceable pairs.
 */
using Galvelin.Common.Primitives;

namespace Galvelin.Connect
{
    public class DohDxInfo : TransactionObjectBase
    {
        public DohDiagnosis Parent { get; set; }
        public Sourceable<string, DohDxInfoTypeEnum> Type { get; set; }
        public Sourceable<string, string> Code { get; set; }
    }
}
