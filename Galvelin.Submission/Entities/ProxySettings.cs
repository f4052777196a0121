/*
 * Proxy connection options; a null Port means no port was given.
 */
namespace Galvelin.Submission.Entities
{
    public class ProxySettings
    {
        public bool UseProxy;
        public string Address;
        public int? Port;
        public string UserName;
        public string Password;
    }
}
