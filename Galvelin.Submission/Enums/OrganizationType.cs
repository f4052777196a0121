/*
 * None is value zero, so an unassigned OrganizationType reads as None.
 */
namespace Galvelin.Submission.Enums {
    public enum OrganizationType {
        None,
        Doh,
        DohPrirotia,
        Obtatia,
        Ksa
    }
}
