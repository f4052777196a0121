/*
 * Marital status values mapped to letter codes in each Description; aliases share a value and
 * letter, so Annulled yields A and Unmarried yields U.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum MaritalStatusEnum
    {
        None = 0,
        NotSpecified = None,
        NotSet = None,
        [Description("A")]
        Separated = 1,
        [Description("A")]
        Annulled = Separated,
        [Description("D")]
        Divorced = 2,
        [Description("M")]
        Married = 3,
        [Description("S")]
        Single = 4,
        [Description("U")]
        Unknown = 5,
        [Description("U")]
        Unmarried = Unknown,
        [Description("W")]
        Widowed = 6,
    }
}
