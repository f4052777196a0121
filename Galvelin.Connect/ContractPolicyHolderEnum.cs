/*
 * Categories of contract policy holder; None and Undefined share 0, the value used when no
 * category is given.
 */
namespace Galvelin.Connect
{
    public enum ContractPolicyHolderEnum
    {
        None = 0,
        Undefined = None,
        Government = 1,
        GovernmentRelatedServices = 2,
        PrivateCompanyWithLess1000Employees = 3,
        PrivateCompanyWithMore1000Employees = 4,
        Other = 5
    }
}
