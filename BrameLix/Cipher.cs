/*
 * Encrypts and decrypts byte arrays with one RijndaelManaged instance set to 256-bit key and block
 * sizes. The parameterless constructor draws a random key, and the key constructor replaces it
 * after that setup. EncryptMessage makes a fresh IV on each call and returns it through iv, and
 * DecryptMessage needs that same IV with this instance's key. Both feed their data through
 * Transform.
 */
using System.IO;
using System.Security.Cryptography;

namespace BrameLix
{
    /// <summary>
    /// Rijndael with a 256-bit key and a 256-bit block, as the licence text is laid out: a 32-byte
    /// key and a 32-byte IV.
    /// </summary>
    public class Cipher
    {
        private readonly RijndaelManaged _rijndael = new RijndaelManaged();

        public Cipher()
        {
            _rijndael.KeySize = 256;
            _rijndael.BlockSize = 256;
            _rijndael.GenerateKey();
        }

        public Cipher(byte[] key) : this()
        {
            _rijndael.Key = key;
        }

        public byte[] Key
        {
            get { return _rijndael.Key; }
        }

        public byte[] EncryptMessage(byte[] msg, out byte[] iv)
        {
            _rijndael.GenerateIV();
            iv = _rijndael.IV;
            return Transform(_rijndael.CreateEncryptor(), msg);
        }

        public byte[] DecryptMessage(byte[] cipher, byte[] iv)
        {
            return Transform(_rijndael.CreateDecryptor(_rijndael.Key, iv), cipher);
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Leaving this block disposes the CryptoStream, which writes the final padded
                // block into ms before ToArray reads it.
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
