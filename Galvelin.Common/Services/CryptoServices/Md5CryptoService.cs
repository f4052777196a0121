using System;
using System.Security.Cryptography;
using System.Text;

namespace Galvelin.Common.Services.CryptoServices
{
    public class Md5CryptoService
    {
       	private static readonly MD5 Md5Hasher = MD5.Create();  //THIS IS IMPORTANT. Multiple calls to Create will slow this process down.

		public static string GetMd5Hash(string input)
		{
			// Convert the input string to a byte array and compute the hash.
			if (null == input)
			{
                throw new ArgumentNullException("Parameter 'input' is null");
			}
			byte[] data;
			// Hash algorithm instances are not safe for concurrent ComputeHash calls, so the
			// shared instance is locked.
			lock (Md5Hasher)
			{
				// Encoding.Default follows the system code page, so non-ASCII input can hash
				// differently on differently configured machines. The 16-byte digest becomes 24
				// Base64 characters.
				data = Md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));
			}
            return Convert.ToBase64String(data);
        }
    }
}
