/*
 * Encrypts and decrypts text with DES, using the key and IV passed on each call and one
 * DESCryptoServiceProvider held for the object's lifetime. Encryption writes the text through a
 * StreamWriter, which encodes it as UTF-8, and returns the cipher bytes as Base64; decryption
 * reverses these steps. Empty input throws in both directions, and an invalid Base64 string is
 * rethrown as a FormatException whose message adds the instance and method name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Galvelin.Common.Services.CryptoServices
{
    public class DesCryptoService : ICryptoService
    {
        private readonly DESCryptoServiceProvider _des = new DESCryptoServiceProvider();

        public string EncryptValue(string dataForEncrypt, byte[] key, byte[] iv)
        {
            var stringBuilder = string.Empty;

            if (_des != null)
            {
                if (!String.IsNullOrEmpty(dataForEncrypt))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // The writer and crypto stream are disposed before the memory stream is
                        // read, which flushes the final padded block; reading inside that block
                        // would miss it.
                        using (var cryptoStream = new CryptoStream(memoryStream, _des.CreateEncryptor(key, iv),
                                   CryptoStreamMode.Write))
                        using (var stWriter = new StreamWriter(cryptoStream))
                        {
                            stWriter.Write(dataForEncrypt);
                        }

                        stringBuilder = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
                else
                {
                    // The message is built from ErrorMessages.DefaultErrorMessage with this
                    // instance and the method name, so its layout depends on that format string.
                    throw new Exception(string.Format(ErrorMessages.DefaultErrorMessage, this,
                        MethodBase.GetCurrentMethod().Name, "There is no data to encrypt."));
                }
            }

            return stringBuilder;
        }

        public string DecryptValue(string dataForDecrypt, byte[] key, byte[] iv)
        {
            var stringBuilder = string.Empty;

            if (_des != null)
            {
                if (!String.IsNullOrEmpty(dataForDecrypt))
                {
                    try
                    {
                        // Only FormatException from Base64 decoding is caught; a wrong key, IV or
                        // padding raises CryptographicException, which passes through unchanged.
                        using (var memoryStream = new MemoryStream(Convert.FromBase64String(dataForDecrypt)))
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, _des.CreateDecryptor(key, iv),
                                       CryptoStreamMode.Read))
                            using (var stReader = new StreamReader(cryptoStream))
                            {
                                stringBuilder = Convert.ToString(stReader.ReadToEnd());
                            }
                        }
                    }
                    catch (FormatException ex)
                    {
                        throw new FormatException(string.Format(ErrorMessages.DefaultErrorMessage, this,
                            MethodBase.GetCurrentMethod().Name, ex.Message));
                    }
                }
                else
                {
                    throw new Exception(string.Format(ErrorMessages.DefaultErrorMessage, this,
                        MethodBase.GetCurrentMethod().Name, "The input string doesn't contain symbols to decrypt."));
                }
            }

            return stringBuilder;
        }
    }
}
