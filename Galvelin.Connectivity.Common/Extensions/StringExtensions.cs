/*
 * DES-based helpers that encrypt or decrypt a string only when needed. IsEncrypted treats any
 * string that decrypts without an exception as encrypted. Encrypt and Decrypt rely on it to return
 * empty or already-converted input unchanged with a warning, so repeated calls do not stack.
 */
using System;
using Galvelin.Common.Services.CryptoServices;
using Galvelin.Common.Templates;

namespace Galvelin.Connectivity.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsEncrypted(this string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return false;

            try
            {
                // The result is discarded; only whether decryption throws matters.
                new CryptoProcessingService(new DesCryptoService()).DecryptValue(str);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static string Encrypt(this string str)
        {
            if (str.IsNullOrEmpty() || str.IsEncrypted())
            {
                "String cannot be encrypted".ToLog(log4net.Core.Level.Warn);
                return str;
            }
            return new CryptoProcessingService(new DesCryptoService()).EncryptValue(str);
        }

        public static string Decrypt(this string str)
        {
            if (str.IsNullOrEmpty() || !str.IsEncrypted())
            {
                "String cannot be decrypted".ToLog(log4net.Core.Level.Warn);
                return str;
            }
            // Decryption runs twice per call, once inside IsEncrypted and once here.
            return new CryptoProcessingService(new DesCryptoService()).DecryptValue(str);
        }
    }
}
