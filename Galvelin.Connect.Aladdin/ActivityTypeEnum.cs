/*
 * Numeric codes for the kind of a KSA activity, each with a Description giving its code and label;
 * zero is shared by None, NotKnown and NotSet.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum ActivityTypeEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = ACHI")]
        Achi = 1,
        [Description("2 = Trade Drug")]
        TradeDrug = 2,
        [Description("3 = AR-DRG")]
        Drg = 3,
        [Description("4 = Laboratory Test")]
        LaboratoryTest = 4,
    }
}
