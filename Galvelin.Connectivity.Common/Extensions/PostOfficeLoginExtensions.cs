/*
 * Derives a PersonalProfile login and returns null for a null login or null settings; the post
 * office's ResourceUrl is passed on for custom environments.
 */
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Connectivity.Common.Extensions
{
    public static class PostOfficeLoginExtensions
    {
        public static PersonalProfileLogin ToPersonalProfileLogin(this PostOfficeLogin login)
            => login?.PersonalProfile == null ? null : new PersonalProfileLogin(login.PostOfficeType, login.PersonalProfile, login.ResourceUrl);
    }
}
