namespace Galvelin.Common.Services.CryptoServices
{
    /// <summary>
    /// Symmetric encryption with a caller-supplied key and IV; values travel as Base64.
    /// </summary>
    public interface ICryptoService
    {
        string EncryptValue(string dataForEncrypt, byte[] key, byte[] iv);
        string DecryptValue(string dataForDecrypt, byte[] key, byte[] iv);
    }
}
