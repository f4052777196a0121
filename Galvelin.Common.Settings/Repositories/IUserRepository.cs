/*
 * Contract for checking, adding and fetching users by name, with an optional password.
 */
using Galvelin.Common.Entities;

namespace Galvelin.Common.Settings.Repositories
{
    public interface IUserRepository
    {
        bool IsExistUser(string userName);
        User AddUser(string userName, string password = null);
        User GetUserByName(string userName);
    }
}
