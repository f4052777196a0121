/*
 * Maps triage categories to enum values whose Description holds the code and its label; a lower
 * value means higher urgency.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Values 1 to 5 equal the Description codes, most urgent first.
    /// </summary>
    public enum TriageCategoryEnum
    {
        /// <summary>
        /// None (0) sits below 1, so sorting by value puts unset entries before the most urgent
        /// ones.
        /// </summary>
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Immediate Resustitation")]
        ImmediateResuscitation = 1,
        [Description("2 = Very Urgent")]
        VeryUrgent = 2,
        [Description("3 = Urgent")]
        Urgent = 3,
        [Description("4 = Standard ER")]
        StandardEmergency = 4,
        [Description("5 = Non Urgent")]
        NonUrgent = 5,
    }
}
