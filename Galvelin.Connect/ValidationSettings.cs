using System;
using System.Collections.Generic;

namespace Galvelin.Connect
{
    /// <summary>
    /// Settings the validation rules read: which databases to skip, rule dates and the rules
    /// switched off.
    /// </summary>
    public class ValidationSettings
    {
        public bool IgnoreMongoDbDatabases { get; set; }
        public bool IgnoreEffectiveDate { get; set; }
        public ServerTypeEnum ServerType { get; set; }
        public string PriorAuthorizationMongoDbConnectionString { get; set; }
        public string ClaimsMongoDbConnectionString { get; set; }
        public string MembersMongoDbConnectionString { get; set; }
        public DateTime Rule235ExceptionExpiryDate { get; set; }
        public DateTime KsaRule73MandatoryDate { get; set; }
        public IList<string> DisabledRules { get; set; }
    }
}
