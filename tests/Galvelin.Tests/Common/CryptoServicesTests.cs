/*
 * Checks each encryption service by a round trip, in which Decrypt must turn what Encrypt returned
 * back into the original message. The AES-HMAC service is tried with a password and with two
 * generated keys. It must also refuse a message with one flipped bit and a too-short password. RSA
 * uses a generated key pair, and DES is reached through CryptoProcessingService.
 */
using System;
using Galvelin.Common.Services.CryptoServices;
using Xunit;

namespace Galvelin.Tests.Common
{
    public class CryptoServicesTests
    {
        private const string Message = "License: 4242-ABCD; Expires 2030-12-31";

        [Fact]
        public void AesHmacWithPasswordDecryptsWhatItEncrypted()
        {
            var service = new AesHmacCryptoService();

            var encrypted = service.Encrypt(Message, "correct horse battery");

            Assert.NotEqual(Message, encrypted);
            Assert.Equal(Message, service.Decrypt(encrypted, "correct horse battery"));
        }

        [Fact]
        public void AesHmacWithKeysDecryptsWhatItEncrypted()
        {
            var service = new AesHmacCryptoService();
            var cryptKey = service.GenerateKey();
            var authKey = service.GenerateKey();

            var encrypted = service.Encrypt(Message, cryptKey, authKey);

            Assert.Equal(Message, service.Decrypt(encrypted, cryptKey, authKey));
        }

        [Fact]
        public void AesHmacRefusesATamperedMessage()
        {
            var service = new AesHmacCryptoService();
            var cryptKey = service.GenerateKey();
            var authKey = service.GenerateKey();
            var bytes = Convert.FromBase64String(service.Encrypt(Message, cryptKey, authKey));

            // Flipping one bit of the decoded output must make the check fail, which Decrypt
            // reports by returning null rather than by throwing.
            bytes[20] ^= 0x01;

            Assert.Null(service.Decrypt(Convert.ToBase64String(bytes), cryptKey, authKey));
        }

        [Fact]
        public void AesHmacRejectsAShortPassword()
        {
            // "short" has five characters, and the service must throw ArgumentException for it
            // instead of encrypting.
            Assert.Throws<ArgumentException>(() => new AesHmacCryptoService().Encrypt(Message, "short"));
        }

        [Fact]
        public void RsaDecryptsWithThePrivateKeyOfItsOwnPair()
        {
            var service = new RsaCryptoService();
            var keys = service.CreateKeyPair();

            // The message is encrypted with the pair's second item and decrypted with its first,
            // so the test fixes which item of the tuple plays which part.
            var encrypted = service.Encrypt(keys.Item2, Message);

            Assert.Equal(Message, service.Decrypt(keys.Item1, encrypted));
        }

        [Fact]
        public void DesThroughCryptoProcessingServiceDecryptsAStoredPassword()
        {
            var service = new CryptoProcessingService(new DesCryptoService());

            var stored = service.EncryptValue("p@ssw0rd");

            Assert.NotEqual("p@ssw0rd", stored);
            Assert.Equal("p@ssw0rd", service.DecryptValue(stored));
        }
    }
}
