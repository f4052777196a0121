/*
 * Encrypts and decrypts single string values through an injected ICryptoService, supplying the key
 * and IV itself so callers pass only the value. Null or empty input returns null in both
 * directions and never reaches the service.
 */
using System;

namespace Galvelin.Common.Services.CryptoServices
{
    public interface ICryptoProcessingService
    {
        string EncryptValue(string valueToEncrypt);
        string DecryptValue(string valueToDecrypt);
    }

    public class CryptoProcessingService : ICryptoProcessingService
    {
        private readonly ICryptoService _cryptoService;

        public CryptoProcessingService(ICryptoService cryptoService)
        {
            _cryptoService = cryptoService;
        }

        public string EncryptValue(string valueToEncrypt)
        {
            if (string.IsNullOrEmpty(valueToEncrypt))
                return null;

            return _cryptoService.EncryptValue(valueToEncrypt, GenerateKey(), GenerateIV());
        }

        public string DecryptValue(string valueToDecrypt)
        {
            if (string.IsNullOrEmpty(valueToDecrypt))
                return null;

            return _cryptoService.DecryptValue(valueToDecrypt, GenerateKey(), GenerateIV());
        }

        /// <summary>
        /// Decodes the same constant Base64 text on every call, so values encrypted here decrypt
        /// only with this class's key and IV pair.
        /// </summary>
        private byte[] GenerateKey()
        {
            return Convert.FromBase64String("S0VZX0hFUkU=");
        }

        private byte[] GenerateIV()
        {
            return Convert.FromBase64String("SVZfX0hFUkU=");
        }
    }
}
