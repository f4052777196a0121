/*
 * Defines the coded value sets used by the entities, such as the Sourceable enum properties of
 * MemberRegisterRecord. Many members are aliases assigned to another member, so one number answers
 * to several names: Enum.Parse accepts any of them, but turning a value back into a name yields
 * only one, and for duplicate values .NET does not specify which. Some sets carry
 * DescriptionAttribute text that is read from each member's field by reflection.
 */
using System;
using System.ComponentModel;

namespace Galvelin.Connect.Obtatia
{
    /// <summary>
    /// None is 0 here, so a default-initialized field of this type already equals None, Undefined
    /// and Empty.
    /// </summary>
    public enum PrescriptionTypeEnum
    {
        None = 0,
        Undefined = None,
        Empty = None,
        RxRequest = 1,
        RxCancellation = 2
    }

    /// <summary>
    /// Enum.IsDefined returns false for 7 and 8, which lie between NewBorn and NoValidation.
    /// </summary>
    public enum ObtatiaMemberTypeEnum
    {
        None = 0, 
        UAENational = 1, 
        GCCNational = 2, 
        Diplomat = 3, 
        ExpatInDubai = 4, 
        ExpatInEmirates = 5, 
        NewBorn = 6, 
        NoValidation = 9
    }

    /// <summary>
    /// None is -1, so default(PersonEmirateEnum), the value a new field or array element holds, is
    /// 0 and names no member; a test against None does not catch an unassigned value. The same
    /// holds for every set below whose None is -1.
    /// </summary>
    public enum PersonEmirateEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        Sharjah = 1,
        AbuDhabi = 2,
        Dubai = 4,
        UmmAlQuwain = 5,
        Ajman = 6,
        RasAlKhaimah = 7,
        Fujairah = 9,
        UaeNational = 10,
        UAENational = UaeNational,
        DubaiNational = 11,
        GccNational = 12,
        GCCNational = GccNational,
        Diplomat = 13,
    }

    public enum EstablishmentEntityTypeEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        Resident = 1,
        Citizen = 2,
        Establishment = 3,
        PropertyOwner = 4,
        GccCitizen = 5,
    }

    public enum TopUpPolicyEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        TopUpPolicy = 1,
        TopUp = TopUpPolicy,
        MainPolicy = 2,
        Main = MainPolicy,
    }

    public enum PersonCommissionEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        Yes = 1,
        No = 2,
    }

    public enum PersonMaritalStatusEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        Unmarried = 1,
        Married = 2,
    }

    public enum PersonSalaryBracketEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        LessOrEqualTo4000 = 1,
        Between4001And12000 = 2,
        Over12000 = 3,
        NoSalary = 4,
        CommissionOnly = 5,
    }

    /// <summary>
    /// Only 2 and 4 are defined, the same numbers as AbuDhabi and Dubai in PersonEmirateEnum, so a
    /// cast between the two enums keeps the number and the name.
    /// </summary>
    public enum ContractProductOriginEnum
    {
        None = -1,
        Undefined = None,
        Empty = None,
        AbuDhabi = 2,
        Dubai = 4
    }

    public enum ObtatiaEncounterStartTypeEnum
    {
        None = 0,
        Empty = None,
        Unknown = None,
        Elective = 1,
        Emergency = 2,
        TransferAdmissionFromAcuteCare = 3,
        LiveBirth = 4,
        StillBirth = 5,
        DeadOnArrival = 6,
        ContinuingEncounter = 7
    }

    public enum ObtatiaAuthorizationTypeEnum
    {
        [Description("Unspecified Authorization Type")]
        None = 0,
        [Description("Eligibility")]
        Eligibility = 1,
        [Description("Authorization")]
        Authorization = 2,
        [Description("Cancellation")]
        Cancellation = 3,
        [Description("Extension")]
        Extension = 4,
        [Description("Status Inquiry")]
        StatusInquiry = 5
    }

    /// <summary>
    /// Descriptions hold short code text; each alias repeats its target's text, so a lookup that
    /// starts from the numeric value gets the same text whichever alias name is resolved.
    /// </summary>
    public enum ObtatiaDxInfoCodeEnum
    {
        [Description("Unspecified DxInfo Code")]
        None = 0,
        [Description("Unspecified DxInfo Code")]
        Empty = None,
        [Description("Unspecified DxInfo Code")]
        Undefined = None,
        [Description("Y")]
        Yes = 1,
        [Description("N")]
        No = 2,
        [Description("U")]
        Unknown = 3,
        [Description("W")]
        ClinicallyUndetermined = 4,
        [Description("1")]
        NotUsed = 5,
        [Description("1")]
        Unreported = NotUsed,
        [Description("OP")]
        OutPatientClaim = 6,
        [Description("OP")]
        OnsetPresent = OutPatientClaim,
    }

    public enum ObtatiaDxInfoTypeEnum
    {
        [Description("Unspecified DxInfo Type")]
        None = 0,
        [Description("Unspecified DxInfo Type")]
        Empty = None,
        [Description("Unspecified DxInfo Type")]
        Undefined = None,
        [Description("Unspecified DxInfo Type")]
        Unknown = None,
        [Description("POA")]
        Poa = 1,
        [Description("POA")]
        POA = Poa,
    }

    public enum ObtatiaDiagnosisTypeEnum
    {
        [Description("Unspecified Diagnosis Type")]
        None = 0,
        [Description("Unspecified Diagnosis Type")]
        Empty = None,
        [Description("Principal Diagnosis")]
        Principal = 1,
        [Description("Secondary Diagnosis")]
        Secondary = 2,
        [Description("Admitting Diagnosis")]
        Admitting = 3,
    }

    /// <summary>
    /// Up to three aliases share a value, as with File, and all of them repeat the same Description
    /// for the same reason.
    /// </summary>
    public enum ObtatiaObservationTypeEnum
    {
        [Description("Unspecified Observation Type")]
        None = 0,
        [Description("Unspecified Observation Type")]
        Empty = None,
        [Description("Unspecified Observation Type")]
        Undefined = None,
        [Description("Unspecified Observation Type")]
        NotSpecified = None,
        [Description("LOINC")]
        Loinc = 1,
        [Description("LOINC")]
        LOINC = Loinc,
        [Description("Text")]
        Text = 2,
        [Description("Text")]
        TextObservation = Text,
        [Description("File")]
        File = 3,
        [Description("File")]
        AttachmentObservation = File,
        [Description("File")]
        AttachmentAsBinaryDataWithBase64 = File,
        [Description("Universal Dental")]
        UniversalDental = 4,
        [Description("Universal Dental")]
        ToothNumber = UniversalDental,
        [Description("Financial")]
        Financial = 5,
        [Description("Grouping")]
        Grouping = 6,
        [Description("ERX")]
        Erx = 7,
        [Description("ERX")]
        ERX = Erx,
        [Description("Result")]
        Result = 8,
        [Description("ROM")]
        Rom = 9,
        [Description("ROM")]
        ROM = Rom,
        [Description("ExcludeFromDRG")]
        ExcludeFromDrg = 10,
        [Description("ExcludeFromDRG")]
        ExcludeFromDRG = ExcludeFromDrg,
    }

    /// <summary>
    /// The values are powers of two, but without FlagsAttribute a combined value such as Hour | Day
    /// (3) prints as 3 rather than as a list of names.
    /// </summary>
    public enum FrequencyTypeEnum
    {
        None = 0,
        Undefined = None,
        Empty = None,
        Hour = 1,
        Day = 2,
        Week = 4,
        Once = 8,
    }

    /// <summary>
    /// Has no aliases; None (0) and NoTpa (8) are separate members.
    /// </summary>
    public enum TpaFeeTypeEnum
    {
        None = 0,
        FixedPerMember = 1,
        PercentageOfClaims = 2,
        FixedPerClaim = 3,
        PercentageOfMember = 4,
        CaptionIpOp = 5,
        CaptionIp = 6,
        CaptionOp = 7,
        NoTpa = 8
    }
}
