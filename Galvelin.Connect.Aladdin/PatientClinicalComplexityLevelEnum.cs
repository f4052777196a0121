/*
 * Complexity levels 0 to 4 as coded; None and its aliases are -1, so an unassigned value, which is
 * 0, reads as NoCcEffect rather than unset.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum PatientClinicalComplexityLevelEnum
    {        
        None = -1,
        NotKnown = None,
        NotSet = None,
        [Description("0 = No CC effect")]
        NoCcEffect = 0,
        [Description("1 = Minor CC")]
        MinorCc = 1,
        [Description("2 = Moderate CC")]
        ModerateCc = 2,
        [Description("3 = Severe CC")]
        SevereCc = 3,
        [Description("4 = Catastrophic CC")]
        CatastrophicCc = 4,
    }
}
