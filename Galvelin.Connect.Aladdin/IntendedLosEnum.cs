/*
 * Intended length-of-stay codes: 1 same day, 2 overnight; None, NotKnown and NotSet share zero.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum IntendedLosEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Intended Same Day")]
        IntendedSameDay = 1,
        [Description("2 = Intended Overnight")]
        IntendedOvernight = 2,
    }
}
