/*
 * Mutable pair of a post office environment type and a login name.
 */
using Galvelin.Connect;

namespace Galvelin.Submission.Entities
{
    public class DefaultPostOfficeLogin
    {
        public PostOfficeEnvironmentTypeEnum PoType;
        public string LoginName;
    }
}
