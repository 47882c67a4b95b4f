namespace BrameLix
{
    public static class CipherHelper
    {
        /// <summary>
        /// Output is laid out as 32 key bytes, the first 16 IV bytes, the ciphertext, then the last
        /// 16 IV bytes; DecryptIV undoes this layout.
        /// </summary>
        public static byte[] EncryptIV(byte[] msg)
        {
            Cipher cipher = new Cipher();
            byte[] iv;
            byte[] encrypted_msg = cipher.EncryptMessage(msg, out iv);
            // Sizing expects a 32-byte key and 32-byte IV, so 48 ciphertext bytes give 32 + 48 +
            // 32 = 112.
            byte[] cipherMessage = new byte[
                32 + encrypted_msg.Length + iv.Length
            ];
            int j = 0;
            for (int i = 0; i < 32; i++) //Add Key
            {
                cipherMessage[j] = cipher.Key[i];
                j++;
            }
            for (int i = 0; i < 16; i++) //Add IV
            {
                cipherMessage[j] = iv[i];
                j++;
            }
            for (int i = 0; i < encrypted_msg.Length; i++) //Add encrypted msg
            {
                cipherMessage[j] = encrypted_msg[i];
                j++;
            }
            for (int i = 16; i < 32; i++) //Add IV2
            {
                cipherMessage[j] = iv[i];
                j++;
            }
            return cipherMessage;
        }

        public static byte[] DecryptIV(byte[] msg)
        {
            byte[] key = new byte[32];
            byte[] iv = new byte[32];
            // Overhead is 64 bytes, so a 112-byte input leaves 48 ciphertext bytes at offsets 48
            // to 95; input shorter than 64 bytes gives a negative size and throws.
            byte[] cipher = new byte[msg.Length - (key.Length + iv.Length)]; //msg without iv and key
            int j = 0;
            for (int i = 0; i < 32; i++) //Get Key
            {
                key[i] = msg[i];
            }
            for (int i = key.Length; i < key.Length + 16; i++) //Get IV
            {
                iv[j] = msg[i];
                j++;
            }
            // j carries on from 16, so these bytes fill the IV's second half.
            for (int i = msg.Length - 16; i < msg.Length; i++) //Get IV2
            {
                iv[j] = msg[i];
                j++;
            }
            int k = 0;
            for (int i = key.Length + 16; i < msg.Length - 16; i++) //Get cipher
            {
                cipher[k] = msg[i];
                k++;
            }
            // Decryption uses the key recovered from the message, not a fresh one.
            Cipher encrypter = new Cipher(key);
            byte[] decypher = encrypter.DecryptMessage(cipher, iv);
            return decypher;
        }
    }
}
