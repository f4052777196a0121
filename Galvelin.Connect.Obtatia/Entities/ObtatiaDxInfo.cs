using Galvelin.Common.Primitives;

namespace Galvelin.Connect.Obtatia.Entities
{
    /// <summary>
    /// Indicator owned by a ObtatiaDiagnosis. Its Parent is set by AddDxInfoIndicator.
    /// </summary>
    public class ObtatiaDxInfo : TransactionObjectBase
    {
        public ObtatiaDiagnosis Parent { get; set; }
        public Sourceable<string, ObtatiaDxInfoTypeEnum> Type { get; set; }
        public Sourceable<string, ObtatiaDxInfoCodeEnum> Code { get; set; }
    }
}
