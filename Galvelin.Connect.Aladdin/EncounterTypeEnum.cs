/*
 * Encounter settings as numbered codes, with zero kept for an encounter whose type is unset or
 * could not be read.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Values 1 to 6 equal the Description codes; default(EncounterTypeEnum) is None (0).
    /// </summary>
    public enum EncounterTypeEnum
    {
        None = 0,
        /// <summary>
        /// NotKnown and NotSet share None's value 0, so a parse fallback to NotKnown and an unset
        /// field cannot be told apart once stored.
        /// </summary>
        NotKnown = None,
        NotSet = None,
        [Description("1 = Hospital Inpatient")]
        Inpatient = 1,
        [Description("2 = Day Case")]
        DayCase = 2,
        [Description("3 = Emergency")]
        Emergency = 3,
        [Description("4 = Outpatient")]
        Outpatient = 4,
        [Description("5 = Home Health Care")]
        HomeHealthCare = 5,
        [Description("6 = Primary Health Care")]
        PrimaryHealthCare = 6,
    }
}
