using System;
using System.Security.Cryptography;
using System.Text;

namespace GateComputerScience
{
    /// <summary>
    /// Decrypts q_desc as the database stores it: base64 text of AES-128 in CBC mode with PKCS7
    /// padding, whose key and IV are both the UTF-8 bytes of the 16-character key.
    /// </summary>
    public class EncryptionAlgorithm
    {
        public string DecryptText(string cipherText, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            using (Aes aes = Aes.Create())
            {
                aes.Key = keyBytes;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), keyBytes, PaddingMode.PKCS7));
            }
        }
    }
}
