/*
 * Final outcome codes for an emergency presentation, numbered 1 to 8, each Description holding the
 * code and its label.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum EmergencyDispositionCodeEnum
    {
        /// <summary>
        /// None, NotKnown and NotSet are one value, zero, so they cannot be told apart once
        /// assigned, and zero matches no reported outcome.
        /// </summary>
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Admitted to This Hospital")]
        Admitted = 1,
        [Description("2 = Non-admitted and Not Referred to Another Hospital")]
        NotAdmittedNotReferred = 2,
        [Description("3 = Non-admitted and Referred to Another Hospital")]
        NotAdmittedReferred = 3,
        [Description("4 = Did Not Wait")]
        DidNotWait = 4,
        [Description("5 = Left at Own Risk")]
        LeftAtOwnRisk = 5,
        [Description("6 = Died in Emergency Department")]
        DiedInEmergencyDepartment = 6,
        [Description("7 = Dead on Arrival")]
        DeadOnArrival = 7,
        [Description("8 = Registered and Left")]
        RegisteredLeft = 8,
    }
}
