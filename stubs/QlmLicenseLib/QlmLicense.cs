// Stand-in for the QlmLicenseLib licence library (commercial, not served by NuGet). It holds no
// licence engine and no keys, so it refuses every key, the trial key included: the status is
// always ProductUnknown and ValidateLicense returns the refusal message.
using System;

namespace QlmLicenseLib
{
    public class QlmLicense : IDisposable
    {
        private const string REFUSED = "The license key is not valid for {0} {1}.{2}: no license engine is available to validate it.";

        private string _productName;
        private int _majorVersion;
        private int _minorVersion;
        private ELicenseStatus _status = ELicenseStatus.eLicenseStatus_ProductUnknown;

        public string PublicKey { get; set; }

        public int DaysLeft { get; private set; } = -1;

        public DateTime ExpiryDate { get; private set; } = DateTime.MinValue;

        public ELicenseType LicenseType { get; private set; } = ELicenseType.eLicenseType_None;

        public void DefineProduct(int productId, string productName, int majorVersion, int minorVersion, string encryptionKey, string guid)
        {
            _productName = productName;
            _majorVersion = majorVersion;
            _minorVersion = minorVersion;
        }

        public string ValidateLicense(string licenseKey)
        {
            _status = ELicenseStatus.eLicenseStatus_ProductUnknown;
            return string.Format(REFUSED, _productName, _majorVersion, _minorVersion);
        }

        public ELicenseStatus GetStatus()
        {
            return _status;
        }

        public int[] GetFeatures()
        {
            return new int[4];
        }

        public void Dispose()
        {
        }
    }
}
