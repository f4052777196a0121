namespace Galvelin.Connect
{
    public enum EmirateEnum
    {
        None = 0,
        /// <summary>
        /// Undefined is an alias of None; both are the value 0.
        /// </summary>
        Undefined = None,
        AbuDhabi = 1,
        Dubai = 2,
        Sharjah = 3,
        Ajman = 4,
        UmmAlQuwain = 5,
        RasAlKhaimah = 6,
        Fujairah = 7
    }
}
