namespace Galvelin.Common.Licensing.Entities
{
    /// <summary>
    /// How LicenseManager validates: the trial key, the licensing server and the proxy to reach it.
    /// </summary>
    public class ValidationSettings
    {
        public string DefaultTrialKey { get; set; }
        public string WebServiceUrl { get; set; }
        public bool CheckOnServer { get; set; }
        public bool CheckServerTime { get; set; }
        public int ServerCheckDays { get; set; }
        public bool UseProxy { get; set; }
        public string ProxyAddress { get; set; }
        /// <summary>
        /// -1 keeps the port of ProxyAddress.
        /// </summary>
        public int ProxyPort { get; set; } = -1;
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
        public bool BypassLocal { get; set; }
    }
}
