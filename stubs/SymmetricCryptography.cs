// Real replacement for the outside library Utilities.Crypto: encrypts a string with the
// symmetric algorithm T; the cipher text is Base64, so it stays within ASCII.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.Crypto
{
    public class SymmetricCryptography<T> where T : SymmetricAlgorithm, new()
    {
        public byte[] Key { get; set; }
        public byte[] IV { get; set; }

        public string Encrypt(string plainText)
        {
            using (T algorithm = new T())
            using (ICryptoTransform transform = algorithm.CreateEncryptor(Key, IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(transform.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string cipherText)
        {
            using (T algorithm = new T())
            using (ICryptoTransform transform = algorithm.CreateDecryptor(Key, IV))
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
