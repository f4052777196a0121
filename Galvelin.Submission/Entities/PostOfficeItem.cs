/*
 * Mutable description of one post office: its name, environment type, and a list of its logins.
 */
using System.Collections.Generic;
using Galvelin.Connect;
using Galvelin.Connectivity.Common.Entities;

namespace Galvelin.Submission.Entities
{
    public class PostOfficeItem
    {
        public string PoName { get; set; }
        public PostOfficeEnvironmentTypeEnum PoType { get; set; }
        public IList<PostOfficeLogin> Logins { get; set; }
    }
}
