/*
 * Sex codes whose Descriptions hold single-letter codes rather than numbers; aliased names share
 * one value and its letter.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum GenderEnum
    {
        /// <summary>
        /// None is -1, not 0, so default(GenderEnum) is Unspecified with letter C rather than None
        /// with an empty Description.
        /// </summary>
        [Description("")]
        None = -1,
        [Description("")]
        NotSpecified = None,
        [Description("C")]
        Unspecified = 0,
        [Description("C")]
        CircumcisedFemale = Unspecified,
        [Description("A")]
        ChangedToMale = 1,
        [Description("A")]
        Ambiguous = ChangedToMale,
        [Description("B")]
        ChangedToFemale = 2,
        [Description("B")]
        Both = ChangedToFemale,
        [Description("F")]
        Female = 3,
        [Description("M")]
        Male = 4,
        [Description("N")]
        Undifferentiated = 5,
        [Description("K")]
        Unknown = 6,
        [Description("U")]
        Undetermined = 7,
    }
}
