/*
 * Codes for how an episode of care ended, numbered 1 to 9 to match the reported values, with each
 * Description holding the code and its label. None and its aliases NotKnown and NotSet take zero,
 * which no real mode uses, so a zero value stands apart from every reported discharge mode.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    public enum DischargeModeEnum
    {
        None = 0,
        NotKnown = None,
        NotSet = None,
        [Description("1 = Home/Other")]
        HomeOther = 1,
        [Description("2 = Transferred to an Acute Hospital")]
        TransferredToAcuteHospital = 2,
        [Description("3 = Transferred to a Residential Ageing Service")]
        TransferredToResidentialAgeingService = 3,
        [Description("4 = Transferred to a Psychiatric Hospital")]
        TransferredToPsychiatricHospital = 4,
        [Description("5 = Transferred to Other Health Care Accommodation")]
        TransferredToOtherHealthCareAccommodation = 5,
        [Description("6 = Statistical Discharge - Type Change")]
        StatisticalDischargeTypeChange = 6,
        [Description("7 = Left Against Medical Advice")]
        LeftAgainstMedicalAdvice = 7,
        [Description("8 = Statistical Discharge from Leave")]
        StatisticalDischargeFromLeave = 8,
        [Description("9 = Died")]
        Died = 9,
    }
}
