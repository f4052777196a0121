using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Galvelin.Common.Services.CryptoServices
{
    /// <summary>
    /// AES-256-CBC with PKCS7, then HMAC-SHA256 over everything before the tag. Layout before
    /// Base64: [16-byte password salts, password overloads only][16-byte IV][ciphertext][32-byte
    /// HMAC].
    /// </summary>
    public class AesHmacCryptoService : ICryptoAuthService
    {
        private const int BLOCK_BIT_SIZE = 128;
        private const int KEY_BIT_SIZE = 256;
        private const int SALT_BIT_SIZE = 64;
        private const int ITERATION_COUNT = 10000;
        private const int MIN_PASSWORD_LENGTH = 12;

        private const string KEY_IS_WRONG = "Key has to contain {0} bits.";
        private const string SECRET_MESSAGE_IS_REQUIRED = "Secret message is required.";
        private const string ENCRYPTED_MESSAGE_IS_REQUIRED = "Encrypted message is required.";
        private const string PASSWORD_IS_WEAK = "Password must be at least {0} characters long.";

        private readonly RandomNumberGenerator _randomNumberGenerator =
            RandomNumberGenerator.Create();

        /// <summary>
        /// Generates a key with the given bit size
        /// </summary>
        /// <returns>Random key with the given bit size</returns>
        public byte[] GenerateKey()
        {
            // 256 / 8 = 32 bytes, the exact length both key checks require.
            var val = new byte[KEY_BIT_SIZE / 8];
            _randomNumberGenerator.GetBytes(val);

            return val;
        }

        /// <summary>
        /// Calculates an encrypted message using a password
        /// The method creates an AES key like this:
        /// - It creates a new Rfc2898DeriveBytes with the given password and a random salt with the given size
        /// - It creates a 256 bit AES key with Rfc2898DeriveBytes.GetBytes
        /// - It creates a 256 bit key for the authorization with Rfc2898DeriveBytes.GetBytes again
        /// </summary>
        /// <param name="secretMessage">Secret message in plain text</param>
        /// <param name="password">Password which is used to encrypt the message</param>
        /// <returns>The encrypted message in Base64 format</returns>
        public string Encrypt(string secretMessage, string password)
        {
            if (string.IsNullOrWhiteSpace(secretMessage))
            {
                throw new ArgumentException(SECRET_MESSAGE_IS_REQUIRED, nameof(secretMessage));
            }

            // Decrypt applies the same rule, so a password under 12 characters cannot be used in
            // either direction.
            if (string.IsNullOrWhiteSpace(password) || password.Length < MIN_PASSWORD_LENGTH)
            {
                throw new ArgumentException(string.Format(PASSWORD_IS_WEAK, MIN_PASSWORD_LENGTH), nameof(password));
            }

            // 64 / 8 * 2 = 16 bytes: the 8-byte salt for the encryption key, followed by the
            // 8-byte salt for the HMAC key.
            var saltBytes = new byte[SALT_BIT_SIZE / 8 * 2];
            byte[] cryptKey;
            byte[] authKey;

            // Passing a salt size makes Rfc2898DeriveBytes generate a random salt. Two separate
            // generators give two independent salts, so the encryption and HMAC keys differ.
            using (var saltGenerator = new Rfc2898DeriveBytes(password, SALT_BIT_SIZE / 8, ITERATION_COUNT))
            {
                var salt = saltGenerator.Salt;
                cryptKey = saltGenerator.GetBytes(KEY_BIT_SIZE / 8);

                Array.Copy(salt, 0, saltBytes, 0, salt.Length);
            }

            using (var authKeyGenerator = new Rfc2898DeriveBytes(password, SALT_BIT_SIZE / 8, ITERATION_COUNT))
            {
                var salt = authKeyGenerator.Salt;
                authKey = authKeyGenerator.GetBytes(KEY_BIT_SIZE / 8);

                // The second salt goes at offset 8, right after the first. Decrypt reads them back
                // in this order.
                Array.Copy(salt, 0, saltBytes, salt.Length, salt.Length);
            }


            // The salts are written in front of the IV, so the HMAC covers them too.
            return Encrypt(secretMessage, cryptKey, authKey, saltBytes);
        }

        /// <summary>
        /// Encrypts a message with the given crypt and authorization keys
        ///     https://www.metaltoad.com/blog/example-aes-encryption-and-hmac-signatures-c
        /// </summary>
        /// <param name="secretMessage">Message to encrypt</param>
        /// <param name="cryptKey">The key for encryption</param>
        /// <param name="authKey">The key for authorization</param>
        /// <returns>Encrypted message in Base64 format</returns>
        public string Encrypt(string secretMessage, byte[] cryptKey, byte[] authKey)
        {
            // No salt prefix, so the output starts with the IV. It must be decrypted with the key
            // overload, which uses saltIndex 0.
            return Encrypt(secretMessage, cryptKey, authKey, null);
        }

        /// <summary>
        /// Decrypts a message with the given password
        /// This method will create the encrypt and the authorization key like "Encrypt"
        /// and will calls Decrypt
        /// </summary>
        /// <param name="encryptedMessage">Encrypted message in Base64 format</param>
        /// <param name="password">The password to decrypt the message</param>
        /// <returns>The decrypted message in plain text</returns>
        public string Decrypt(string encryptedMessage, string password)
        {
            if (string.IsNullOrWhiteSpace(encryptedMessage))
            {
                throw new ArgumentException(ENCRYPTED_MESSAGE_IS_REQUIRED, nameof(encryptedMessage));
            }

            if (string.IsNullOrWhiteSpace(password) || password.Length < MIN_PASSWORD_LENGTH)
            {
                throw new ArgumentException(string.Format(PASSWORD_IS_WEAK, MIN_PASSWORD_LENGTH), nameof(password));
            }

            // Malformed input returns null rather than throwing. So do a short body, a wrong
            // password and tampered data.
            if (!IsBase64String(encryptedMessage))
            {
                return null;
            }

            var cryptSalt = new byte[SALT_BIT_SIZE / 8];
            var authSalt = new byte[SALT_BIT_SIZE / 8];

            // Get the salt
            var encryptedBytes = Convert.FromBase64String(encryptedMessage);

            // Fewer than 16 bytes cannot hold both salts. Whether the rest is long enough is
            // checked again in the inner Decrypt.
            if (encryptedBytes.Length < cryptSalt.Length + authSalt.Length)
            {
                return null;
            }

            // First 8 bytes are the encryption-key salt and the next 8 the HMAC-key salt, matching
            // Encrypt.
            Array.Copy(encryptedBytes, 0, cryptSalt, 0, cryptSalt.Length);
            Array.Copy(encryptedBytes, cryptSalt.Length, authSalt, 0, authSalt.Length);

            // Create both keys with the given salt
            byte[] cryptKey;
            using (var keyGenerator = new Rfc2898DeriveBytes(password, cryptSalt, ITERATION_COUNT))
            {
                cryptKey = keyGenerator.GetBytes(KEY_BIT_SIZE / 8);
            }

            byte[] authKey;
            using (var keyGenerator = new Rfc2898DeriveBytes(password, authSalt, ITERATION_COUNT))
            {
                authKey = keyGenerator.GetBytes(KEY_BIT_SIZE / 8);
            }

            // Call the other overload
            return Decrypt(encryptedBytes, cryptKey, authKey, cryptSalt.Length + authSalt.Length);
        }

        /// <summary>
        /// Decrypts a message with the given key and authorization key
        /// The encryptedMessage has to be Base64 format
        ///     https://www.metaltoad.com/blog/example-aes-encryption-and-hmac-signatures-c
        /// </summary>
        /// <param name="encryptedMessage">Encrypted message in Base64 format</param>
        /// <param name="cryptKey">The key for decryption</param>
        /// <param name="authKey">The key for authorization</param>
        /// <returns>The decrypted message in plain text</returns>
        public string Decrypt(string encryptedMessage, byte[] cryptKey, byte[] authKey)
        {
            if (string.IsNullOrWhiteSpace(encryptedMessage))
            {
                throw new ArgumentException(ENCRYPTED_MESSAGE_IS_REQUIRED, nameof(encryptedMessage));
            }

            if (!IsBase64String(encryptedMessage))
            {
                return null;
            }

            var encryptedBytes = Convert.FromBase64String(encryptedMessage);

            // saltIndex 0: only output of the key-only Encrypt overload lines up here.
            return Decrypt(encryptedBytes, cryptKey, authKey, 0);
        }

        /// <summary>
        /// Encrypts a message with the given key and authorization key
        /// https://www.metaltoad.com/blog/example-aes-encryption-and-hmac-signatures-c
        /// </summary>
        /// <param name="secretMessage">Message to encrypt</param>
        /// <param name="cryptKey">The key for encryption</param>
        /// <param name="authKey">The key for authorization</param>
        /// <param name="saltBytes">The salt value for encryption</param>
        /// <returns>Encrypted message in Base64 format</returns>
        private string Encrypt(string secretMessage, byte[] cryptKey, byte[] authKey, byte[] saltBytes)
        {
            // Both keys must be exactly 32 bytes. GenerateKey output meets this.
            if (cryptKey == null || cryptKey.Length != KEY_BIT_SIZE / 8)
            {
                throw new ArgumentException(string.Format(KEY_IS_WRONG, KEY_BIT_SIZE), nameof(cryptKey));
            }

            if (authKey == null || authKey.Length != KEY_BIT_SIZE / 8)
            {
                throw new ArgumentException(string.Format(KEY_IS_WRONG, KEY_BIT_SIZE), nameof(authKey));
            }

            if (string.IsNullOrWhiteSpace(secretMessage))
            {
                throw new ArgumentException(SECRET_MESSAGE_IS_REQUIRED, nameof(secretMessage));
            }

            var plainText = Encoding.UTF8.GetBytes(secretMessage);

            byte[] cipherText;
            byte[] iv;

            using (var aes = new AesManaged {KeySize = KEY_BIT_SIZE,
                    BlockSize = BLOCK_BIT_SIZE,
                    Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7})
            {
                // A fresh random IV on every call, so encrypting the same text with the same key
                // gives different output each time.
                aes.GenerateIV();
                iv = aes.IV;

                using (var encrypter = aes.CreateEncryptor(cryptKey, iv))
                using (var encryptedStream = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(encryptedStream, encrypter, CryptoStreamMode.Write))
                    using (var binaryWriter = new BinaryWriter(cStream))
                    {
                        //Encrypt
                        binaryWriter.Write(plainText);
                    }

                    // Read only after the CryptoStream is disposed, which writes the final padded
                    // block. Example: 5 bytes of text pad to one 16-byte block, so a password
                    // message is 16 + 16 + 16 + 32 = 80 bytes before Base64.
                    cipherText = encryptedStream.ToArray();
                }
            }

            using (var hmacStream = new MemoryStream())
            using (var hmac = new HMACSHA256(authKey))
            using (var binaryWriter = new BinaryWriter(hmacStream))
            {
                // add salt if it's defined (in case a password is used)
                if (saltBytes != null)
                {
                    // BinaryWriter.Write(byte[]) writes raw bytes with no length prefix. That
                    // keeps the layout at fixed offsets.
                    binaryWriter.Write(saltBytes);
                }

                binaryWriter.Write(iv);
                binaryWriter.Write(cipherText);
                // Flush before ToArray so the HMAC sees every byte written so far. The tag itself
                // is appended afterwards and is not hashed.
                binaryWriter.Flush();

                var hmacHash = hmac.ComputeHash(hmacStream.ToArray());

                binaryWriter.Write(hmacHash);

                return Convert.ToBase64String(hmacStream.ToArray()); //Base64 encrypted stream and hmac
            }
        }

        /// <summary>
        /// Decrypts a message with the given key and authorization key
        /// https://www.metaltoad.com/blog/example-aes-encryption-and-hmac-signatures-c
        /// </summary>
        /// <param name="encryptedBytes">Encrypted message bytes</param>
        /// <param name="cryptKey">The key for decryption</param>
        /// <param name="authKey">The key for authorization</param>
        /// <param name="saltIndex">The index where the salt (iv) starts</param>
        /// <returns>The decrypted message in plain text</returns>
        private string Decrypt(byte[] encryptedBytes, byte[] cryptKey, byte[] authKey, int saltIndex)
        {
            if (cryptKey == null || cryptKey.Length != KEY_BIT_SIZE / 8)
            {
                throw new ArgumentException(string.Format(KEY_IS_WRONG, KEY_BIT_SIZE), nameof(cryptKey));
            }

            if (authKey == null || authKey.Length != KEY_BIT_SIZE / 8)
            {
                throw new ArgumentException(string.Format(KEY_IS_WRONG, KEY_BIT_SIZE), nameof(authKey));
            }

            //Calculated Hmac
            using (var hmac = new HMACSHA256(authKey))
            {
                byte[] hmacCheck;
                var hmacHash = new byte[hmac.HashSize / 8];

                // The minimum is the 32-byte tag plus the salt prefix plus the 16-byte IV, so 64
                // bytes for password messages and 48 for key-only ones.
                if (encryptedBytes.Length < hmacHash.Length + saltIndex + BLOCK_BIT_SIZE / 8)
                {
                    return null;
                }

                // Hashes everything except the last 32 bytes, which hold the stored tag.
                hmacCheck = hmac.ComputeHash(encryptedBytes, 0, encryptedBytes.Length - hmacHash.Length);
                Array.Copy(encryptedBytes, encryptedBytes.Length - hmacHash.Length, hmacHash, 0, hmacHash.Length);

                //Compare Hmac in constant time (to prevent timing attack): https://www.isecpartners.com/blog/2011/february/double-hmac-verification.aspx
                var diff = 0;

                for (var i = 0; i < hmacHash.Length; i++)
                {
                    diff |= hmacHash[i] ^ hmacCheck[i];
                }

                // Decryption runs only after the tag matches. A wrong key and tampered data both
                // end here as null.
                if (diff != 0)
                {
                    return null;
                }


                using (var aes = new AesManaged {KeySize = KEY_BIT_SIZE,
                        BlockSize = BLOCK_BIT_SIZE,
                        Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7})
                {
                    // 16 bytes = BLOCK_BIT_SIZE / 8, read from saltIndex.
                    var iv = new byte[16];
                    Array.Copy(encryptedBytes, saltIndex, iv, 0, iv.Length);

                    using (var decryptor = aes.CreateDecryptor(cryptKey, iv))
                    using (var plainTextStream = new MemoryStream())
                    {
                        // Disposing the CryptoStream before ToArray processes the last block and
                        // strips the PKCS7 padding.
                        using (var decrypterStream = new CryptoStream(plainTextStream, decryptor, CryptoStreamMode.Write))
                        using (var binaryWriter = new BinaryWriter(decrypterStream))
                        {
                            //Decrypt Cipher Text from Message
                            binaryWriter.Write(
                                encryptedBytes,
                                saltIndex + iv.Length,
                                encryptedBytes.Length - saltIndex - iv.Length - hmacHash.Length);
                        }

                        //Return Plain Text

                        return Encoding.UTF8.GetString(plainTextStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// After trimming, the length must divide by 4, and only the standard Base64 alphabet with
        /// trailing '=' is allowed. Inner whitespace and the URL-safe alphabet fail. Callers reject
        /// null and blank input first.
        /// </summary>
        private bool IsBase64String(string base64String)
        {
            base64String = base64String.Trim();
            return base64String.Length % 4 == 0
                   && Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
