using System.ComponentModel;

namespace Galvelin.Connect
{
    /// <summary>
    /// Transaction types as bit values, so a search can ask for several at once. ClaimSubmission to
    /// PriorAuthorization are the post office transaction ids. Names that mean one type are
    /// aliases of its value, described by its name. The enum has no [Flags]: a flags enum's name
    /// lists every zero-valued alias, so a type would not read as one name.
    /// </summary>
    public enum TransactionTypeEnum
    {
        None = 0,
        [Description("None")] NONE = None,
        [Description("None")] NotSpecified = None,
        ClaimSubmission = 2,
        [Description("Claim submission")] Claims = ClaimSubmission,
        [Description("Claim submission")] ObtatiaClaimSubmit = ClaimSubmission,
        PersonRegister = 4,
        [Description("Person register")] Person_Register = PersonRegister,
        [Description("Person register")] PersonRegisterRequest = PersonRegister,
        RemittanceAdvice = 8,
        [Description("Remittance advice")] ObtatiaRemittanceAdvice = RemittanceAdvice,
        PriorRequest = 16,
        PriorAuthorization = 32,
        [Description("Prior authorization")] PreAuthorization = PriorAuthorization,
        ePrescription = 64,
        [Description("E prescription")] RxRequest = ePrescription,
        MemberRegister = 128,
        [Description("Member register")] MemberRegistration = MemberRegister,
        InpatientSubmission = 256,
        OutpatientSubmission = 512,
        EncounterSubmission = 1024,
        [Description("Encounter submission")] Ksa = EncounterSubmission
    }
}
