using System.Collections.Generic;

namespace Falcon.Services
{
    /// <summary>
    /// Settings of a codes update: which code sets, the Falcon web service address, its page size
    /// and the optional HTTP proxy (ProxyPort -1 keeps the address's port).
    /// </summary>
    public class CodesUpdateSettings
    {
        public IList<CodeTypeEnum> IncludedCodeTypes { get; set; }

        public IList<CodeTypeEnum> ExcludedCodeTypes { get; set; }

        public string WebServiceUrl { get; set; }

        public int PageSize { get; set; }

        public bool UseProxy { get; set; }

        public string ProxyAddress { get; set; }

        public int ProxyPort { get; set; } = -1;

        public string ProxyLogin { get; set; }

        public string ProxyPassword { get; set; }

        public bool BypassLocal { get; set; }
    }
}
