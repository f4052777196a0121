/*
 * Relation of a member, read by Member.Relation; Undefined aliases None.
 */
namespace Galvelin.Connect
{
    public enum MemberRelationEnum
    {
        None = 0,
        Undefined = None,
        Principal = 1,
        Spouse = 2,
        Child = 3,
        Parent = 4,
        Other = 5
    }
}
