/*
 * Gender read by Member.Gender; Unspecified (0) is distinct from Unknown (3).
 */
namespace Galvelin.Connect
{
    public enum PersonGenderEnum
    {
        Unspecified = 0,
        Male = 1,
        Female = 2,
        Unknown = 3
    }
}
