/*
 * Onset flag for a diagnosis condition, whose integer values equal the reported codes; zero is
 * shared by None, NotKnown and NotSet.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum ConditionOnsetFlagEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Condition With Onset During The Episode Of Admitted Patient Care")]
        ConditionWithOnset = 1,
        [Description("2 = Condition Not Noted As Arising During The Episode Of Admitted Patient Care")]
        ConditionNotNoted = 2,
        /// <summary>
        /// The value is 9, not 3, so it follows the reported code rather than declaration order.
        /// </summary>
        [Description("9 = Not Reported")]
        NotReported = 9,
    }
}
