/*
 * Values are the codes themselves (1006 and 1010), not small ordinals, so casting to int yields
 * the reported code.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum CodeSetEditionEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1006 = ACHI edition 6.0 and ICD-10-AM edition 6.0")]
        AchiIcd10AmVersion6 = 1006,
        [Description("1010 = ACHI edition 10.0 and ICD-10-AM edition 10.0")]
        AchiIcd10AmVersion10 = 1010,
    }
}
