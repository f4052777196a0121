/*
 * Lists the admission type codes. Each member's Description attribute holds the code and its label
 * as one string, such as "2 = Emergency Admission From Hospital Emergency Department", so the text
 * before " = " repeats the integer value.
 */
using System.ComponentModel;

namespace Galvelin.Connect.Aladdin
{
    /// <summary>
    /// Each value equals the code in its Description, so renumbering changes the code. Codes 1 to
    /// 13 run contiguously, then 88 Others and 99 Unknown.
    /// </summary>
    public enum AdmissionTypeEnum
    {
        /// <summary>
        /// default(AdmissionTypeEnum) is None, so a missing admission type is never mistaken for a
        /// real code.
        /// </summary>
        None = 0,
        /// <summary>
        /// NotKnown and NotSet are aliases with the same value 0 as None, so they compare equal to
        /// it, and ToString on 0 may print any of the three names; compare values, not names.
        /// </summary>
        NotKnown = None,
        NotSet = None,
        /// <summary>
        /// Code 1 is the first member with a Description; reading the attribute for None or its
        /// aliases finds none.
        /// </summary>
        [Description("1 = Immediate Admission")]
        ImmediateAdmission = 1,
        [Description("2 = Emergency Admission From Hospital Emergency Department")]
        EmergencyAdmissionFromHospitalEmergencyDepartment = 2,
        [Description("3 = Emergency Admission From Hospital Outpatient")]
        EmergencyAdmissionFromHospitalOutpatient = 3,
        [Description("4 = Emergency Admission By Referral From Government Primary Healthcare Center")]
        EmergencyAdmissionByReferralFromGovernmentPrimaryHealthcareCenter = 4,
        [Description("5 = Emergency Admission By Referral From General Government Hospital")]
        EmergencyAdmissionByReferralFromGeneralGovernmentHospital = 5,
        [Description("6 = Emergency Admission By Referral From Private Primary Healthcare Center")]
        EmergencyAdmissionByReferralFromPrivatePrimaryHealthcareCenter = 6,
        [Description("7 = Emergency Admission By Referral From Private Hospital")]
        EmergencyAdmissionByReferralFromPrivateHospital = 7,
        [Description("8 = Emergency Admission by Insurance Company")]
        EmergencyAdmissionByInsuranceCompany = 8,
        /// <summary>
        /// Codes 9 to 11 are the elective waiting list, split by payment scheme: government free,
        /// self-payment or insurance.
        /// </summary>
        [Description("9 = Elective Waiting List Admission Government Free Scheme")]
        ElectiveWaitingListAdmissionGovernmentFreeScheme = 9,
        [Description("10 = Elective Waiting List Admission Self-Payment Scheme")]
        ElectiveWaitingListAdmissionSelfPaymentScheme = 10,
        [Description("11 = Elective Waiting List Admission Insurance Coverage Scheme")]
        ElectiveWaitingListAdmissionInsuranceCoverageScheme = 11,
        [Description("12 = Emergency Maternity Birth Admission")]
        EmergencyMaternityBirthAdmission = 12,
        [Description("13 = Planned Maternity Birth Admission")]
        PlannedMaternityBirthAdmission = 13,
        /// <summary>
        /// 88 and 99 lie outside the 1 to 13 run, so a range check on 1 to 13 rejects Others and
        /// Unknown.
        /// </summary>
        [Description("88 = Others")]
        Others = 88,
        [Description("99 = Unknown")]
        Unknown = 99,
    }
}
