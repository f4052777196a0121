/*
 * Role of a diagnosis as codes 1 to 4, each with a Description; None, NotKnown and NotSet share
 * zero, outside that range.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum DiagnosisTypeEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Principal")]
        Principal = 1,
        [Description("2 = Secondary")]
        Secondary = 2,
        [Description("3 = Morphology")]
        Morphology = 3,
        [Description("4 = Cause of Death")]
        DeathCause = 4,
    }
}
