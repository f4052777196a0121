namespace Galvelin.Common.Services.CryptoServices
{
    /// <summary>
    /// Authenticated encryption, keyed either by a password or by an encryption and an
    /// authentication key.
    /// </summary>
    public interface ICryptoAuthService
    {
        byte[] GenerateKey();
        string Encrypt(string secretMessage, string password);
        string Encrypt(string secretMessage, byte[] cryptKey, byte[] authKey);
        string Decrypt(string encryptedMessage, string password);
        string Decrypt(string encryptedMessage, byte[] cryptKey, byte[] authKey);
    }
}
