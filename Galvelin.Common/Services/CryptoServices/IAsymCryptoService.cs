using System;

namespace Galvelin.Common.Services.CryptoServices
{
    /// <summary>
    /// Asymmetric encryption; keys and data travel as Base64.
    /// </summary>
    public interface IAsymCryptoService
    {
        /// <returns>Item1 is the private key, Item2 the public key.</returns>
        Tuple<string, string> CreateKeyPair(int dwKeySize = 1024);
        string Encrypt(string publicKey, string data);
        string Decrypt(string privateKey, string encryptedData);
    }
}
