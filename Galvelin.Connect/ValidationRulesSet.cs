namespace Galvelin.Connect
{
    /// <summary>
    /// The regulator rule set a transaction is validated against.
    /// </summary>
    public enum ValidationRulesSet
    {
        None = 0,
        HAAD = 1,
        OBTATIA = 2,
        Obtatia = OBTATIA,
        SCH = 3,
        IsJavaFormat = 4
    }
}
