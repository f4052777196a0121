/*
 * DxInfo indicator types; 0 means none given.
 */
namespace Galvelin.Connect
{
    public enum DohDxInfoTypeEnum
    {
        None = 0,
        Undefined = None,
        POA = 1,
        YearOfOnset = 2
    }
}
