using System;

namespace Galvelin.Connect
{
    /// <summary>
    /// Transaction types as flags, so a search can ask for several at once. ClaimSubmission to
    /// PriorAuthorization are the post office transaction ids. Names that mean one type are
    /// aliases of its value.
    /// </summary>
    [Flags]
    public enum TransactionTypeEnum
    {
        None = 0,
        NONE = None,
        NotSpecified = None,
        ClaimSubmission = 2,
        Claims = ClaimSubmission,
        ObtatiaClaimSubmit = ClaimSubmission,
        PersonRegister = 4,
        Person_Register = PersonRegister,
        PersonRegisterRequest = PersonRegister,
        RemittanceAdvice = 8,
        ObtatiaRemittanceAdvice = RemittanceAdvice,
        PriorRequest = 16,
        PriorAuthorization = 32,
        PreAuthorization = PriorAuthorization,
        ePrescription = 64,
        RxRequest = ePrescription,
        MemberRegister = 128,
        MemberRegistration = MemberRegister,
        InpatientSubmission = 256,
        OutpatientSubmission = 512,
        EncounterSubmission = 1024,
        Ksa = EncounterSubmission
    }
}
