namespace Galvelin.Connect
{
    /// <summary>
    /// Disposition flag of a transaction header (PRODUCTION, TEST, PTE_SUBMIT, PTE_VALIDATE_ONLY,
    /// PTE_RESPONSE). The other names callers use are aliases of these values.
    /// </summary>
    public enum DispositionFlagEnum
    {
        Unspecified = 0,
        Undefined = Unspecified,
        None = Unspecified,
        NotSpecified = Unspecified,
        Production = 1,
        Normal = Production,
        Original = Production,
        O = Original,
        Test = 2,
        CoreTest = Test,
        PteSubmit = 3,
        PTE_Submit = PteSubmit,
        PteValidateOnly = 4,
        PTE_Validate_Only = PteValidateOnly,
        Validate = PteValidateOnly,
        VerificationTest = PteValidateOnly,
        PteResponse = 5,
        PTE_Response = PteResponse
    }
}
