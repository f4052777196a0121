/*
 * Creates RSA key pairs and encrypts or decrypts short strings with them, exchanging keys and
 * cipher text as Base64 strings. Keys are CSP blobs exported by RSACryptoServiceProvider. Item1 of
 * CreateKeyPair is the private blob and goes to Decrypt, and Item2 is the public blob and goes to
 * Encrypt. Each call builds its own provider, imports the blob and disposes the provider, so no
 * key state is kept between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

// https://stackoverflow.com/questions/514363/how-to-convert-a-string-to-a-byte-array-in-c
// https://stackoverflow.com/questions/10328132/how-do-i-create-an-rsa-public-and-private-key-pair
// https://stackoverflow.com/questions/14293843/how-do-i-convert-an-rsa-private-key-blob-to-a-pem-stream-with-c-sharp
// https://stackoverflow.com/questions/43671397/c-sharp-very-long-qr-codes-qr-code-generation-with-super-long-data-input
namespace Galvelin.Common.Services.CryptoServices
{
    /// <summary>
    /// Class which implements asymmetric cryptography (RSA algorithm).
    /// </summary>
    public class RsaCryptoService : IAsymCryptoService
    {
        #region Private constants.
        private const string ENCRYPTED_DATA_ARE_REQUIRED = "Encrypted data are required.";
        private const string DATA_ARE_REQUIRED = "Data are required.";
        private const string PUBLIC_KEY_IS_REQUIRED = "Public key is required.";
        private const string PRIVATE_KEY_IS_REQUIRED = "Private key is required.";
        private const string PRIVATE_KEY_IS_NOT_BASE64 = "Private key is not valid base64 string.";
        private const string PUBLIC_KEY_IS_NOT_BASE64 = "Public key is not valid base64 string.";
        private const string ENCRYPTED_DATA_ARE_NOT_BASE64 = "Encrypted data are not valid base64 string.";
        private const string KEY_SIZE_IS_WRONG = "Key size must be between 384 and 16384 and be divided on 8 without the remainder.";
        #endregion
        #region Implementation of IAsymCryptoService.
        /// <summary>
        /// Method to create assymmetric key pair.
        /// </summary>
        /// <param name="dwKeySize">Size of key in bits.</param>
        /// <returns>The tuple, where Item1 contains private key and Item2 contains public key.</returns>
        /// <exception cref="ArgumentException"></exception>
        public Tuple<string, string> CreateKeyPair(int dwKeySize = 1024)
        {
            // Accepts multiples of 8 from 384 to 16384 inclusive. For example, 1024 passes, 1020
            // fails the modulus test and 16392 fails the upper bound.
            if (dwKeySize % 8 != 0 || dwKeySize < 384 || dwKeySize > 16384)
            {
                throw new ArgumentException(KEY_SIZE_IS_WRONG, nameof(dwKeySize));
            }
            var parms = new CspParameters
            {
                ProviderType = 1 // PROV_RSA_FULL 
            };
            // The constructor generates a fresh key pair of dwKeySize bits.
            using (var rsa = new RSACryptoServiceProvider(dwKeySize, parms))
            {
                var pubStr = Convert.ToBase64String(rsa.ExportCspBlob(false));
                // ExportCspBlob(true) includes the private parameters, so this is the string
                // Decrypt needs; false gives the public-only blob.
                var prvStr = Convert.ToBase64String(rsa.ExportCspBlob(true));
                return new Tuple<string, string>(prvStr, pubStr);
            }
        }
        /// <summary>
        /// Function to encrypt data by public key.
        /// </summary>
        /// <param name="publicKey">Public key in base64 string format.</param>
        /// <param name="data">Data to be encrypted.</param>
        /// <returns>Returns encrypted data in base64 string format.</returns>
        /// <exception cref="ArgumentException"></exception>
        public string Encrypt(string publicKey, string data)
        {
            // Whitespace-only data is rejected along with null or empty data, so a message made
            // only of spaces cannot be encrypted.
            if (string.IsNullOrWhiteSpace(data))
            {
                throw new ArgumentException(DATA_ARE_REQUIRED, nameof(data));
            }
            if (string.IsNullOrWhiteSpace(publicKey))
            {
                throw new ArgumentException(PUBLIC_KEY_IS_REQUIRED, nameof(publicKey));
            }
            // The Base64 check looks only at shape; a well-formed string that is not a valid key
            // blob fails later, in ImportCspBlob.
            if (!IsBase64String(publicKey))
            {
                throw new ArgumentException(PUBLIC_KEY_IS_NOT_BASE64, nameof(publicKey));
            }
            var parms = new CspParameters
            {
                ProviderType = 1 // PROV_RSA_FULL 
            };
            using (var rsa = new RSACryptoServiceProvider(parms))
            {
                rsa.ImportCspBlob(Convert.FromBase64String(publicKey));
                var messageBytes = Encoding.UTF8.GetBytes(data);
                // true selects OAEP padding with SHA-1. With a 1024-bit key that allows at most
                // 128 - 2*20 - 2 = 86 bytes of UTF-8 input, such as 86 ASCII characters; longer
                // input throws CryptographicException.
                return Convert.ToBase64String(rsa.Encrypt(messageBytes, true));
            }
        }
        /// <summary>
        /// Method to decrypt the encrypted message.
        /// </summary>
        /// <param name="privateKey">Private key in base64 string format.</param>
        /// <param name="encryptedData">The encrypted message in base64 string format</param>
        /// <returns>The original message.</returns>
        /// <exception cref="ArgumentException"></exception>
        public string Decrypt(string privateKey, string encryptedData)
        {
            // The checks run in this order, so a missing cipher text is reported before a missing
            // key.
            if (string.IsNullOrWhiteSpace(encryptedData))
            {
                throw new ArgumentException(ENCRYPTED_DATA_ARE_REQUIRED, nameof(encryptedData));
            }
            if (string.IsNullOrWhiteSpace(privateKey))
            {
                throw new ArgumentException(PRIVATE_KEY_IS_REQUIRED, nameof(privateKey));
            }
            if (!IsBase64String(privateKey))
            {
                throw new ArgumentException(PRIVATE_KEY_IS_NOT_BASE64, nameof(privateKey));
            }
            // Checked before any import, so malformed cipher text raises ArgumentException instead
            // of reaching Convert.
            if (!IsBase64String(encryptedData))
            {
                throw new ArgumentException(ENCRYPTED_DATA_ARE_NOT_BASE64, nameof(encryptedData));
            }
            var parms = new CspParameters
            {
                ProviderType = 1 // PROV_RSA_FULL 
            };
            using (var rsa = new RSACryptoServiceProvider(parms))
            {
                rsa.ImportCspBlob(Convert.FromBase64String(privateKey));
                byte[] cipher = Convert.FromBase64String(encryptedData);
                // The padding flag has to match Encrypt; a wrong key or altered cipher text makes
                // this throw CryptographicException.
                byte[] plain = rsa.Decrypt(cipher, true);
                return Encoding.UTF8.GetString(plain, 0, plain.Length);
            }
        }
        #endregion
        #region Helpers.
        /// <summary>
        /// Trims the string, then requires a length that is a multiple of 4 and only letters,
        /// digits, '+' and '/' followed by up to three '=' characters. For example, "abcd" and
        /// "ab==" pass and "abc" fails on length. An empty string passes, but every caller in this
        /// class rejects blank input first.
        /// </summary>
        private bool IsBase64String(string base64String)
        {
            base64String = base64String.Trim();
            return base64String.Length % 4 == 0
                   && Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
        #endregion
    }
}
