/*
 * Holds fixed strings for the OBTATIA code: three identifier values named for people without a
 * card, a nationality code and the OBTATIA name.
 */
namespace Galvelin.Connect.Obtatia
{
    public class Constants
    {
        public const string NATIONAL_WITHOUT_CARD = "000-0000-0000000-0";
        public const string EXPATRIATE_RESIDENT_WITHOUT_CARD = "111-1111-1111111-1";
        public const string NEWBORN_WITHOUT_CARD = "333-3333-3333333-3";
        public const string EMIRATES_NATIONALITY_CODE = "101";
        public const string OBTATIA = "OBTATIA";
    }
}
