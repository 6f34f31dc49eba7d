using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WelreTro.Utils
{
    /// <summary>
    /// Encrypts text with the server's public RSA key (PKCS#1 v1.5). The UTF-8 bytes go in blocks
    /// of (key bytes - 11); the encrypted blocks follow each other in the stream.
    /// </summary>
    public static class RSAEncryptionHelper
    {
        public static MemoryStream Encrypt(string text, RSAParameters key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            MemoryStream result = new MemoryStream();
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(key);
                int blockSize = rsa.KeySize / 8 - 11;
                for (int offset = 0; offset < data.Length; offset += blockSize)
                {
                    int count = Math.Min(blockSize, data.Length - offset);
                    byte[] block = new byte[count];
                    Buffer.BlockCopy(data, offset, block, 0, count);
                    byte[] encrypted = rsa.Encrypt(block, false);
                    result.Write(encrypted, 0, encrypted.Length);
                }
            }
            return result;
        }
    }
}
