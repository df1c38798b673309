/*
 * Turns a string into a padded byte array by XOR-ing its UTF-16 bytes with a repeating eight-byte
 * key, and turns such an array back into the string. Encrypt appends a null terminator and fills
 * the rest of a block of at least 256 bytes with random non-zero bytes. Decrypt XORs with the same
 * key and cuts the text at the first null character, which drops that padding.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace QuikProtect
{
    class Crypt
    {
        public byte[] Encrypt(string originalString)
        {
            return encrypt(originalString);
        }
        public string Decrypt(byte[] cryptedArray)
        {
            return decrypt(cryptedArray);
        }
        private byte[] encrypt(string originalString)
        {
            byte[] key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

            // An empty input becomes "\0" here and "\0\0" after the terminator is added, so it
            // decrypts back to an empty string.
            if (originalString == String.Empty)
            {
                originalString = "\0";
            }
            originalString = originalString + "\0";

            byte[] originaStringBytes = Encoding.Unicode.GetBytes(originalString);
            // For example, "abc" plus its terminator gives 8 bytes, so the block is 256; a
            // 200-character string gives 402 bytes, so the block is 402.
            int blockLength = Math.Max(256, originaStringBytes.Length);
            byte[] tempKey = new byte[blockLength];
            byte[] cryptedArray = new byte[blockLength];
            RandomNumberGenerator.Create().GetNonZeroBytes(tempKey);

            int keyChecker = 0;
            int keyLength = key.Length;
            // The string bytes overwrite the start of the random fill, leaving random bytes only
            // after the terminator.
            for (int i = 0; i < originaStringBytes.Length; i++)
            {
                tempKey[i] = originaStringBytes[i];
            }
            // The whole block is XOR-ed, padding included, and keyChecker wraps after 7, so byte i
            // uses key[i % 8].
            for (int i = 0; i < tempKey.Length; i++)
            {
                int ch = Convert.ToInt32(tempKey[i]);
                int k = Convert.ToInt32(key[keyChecker]);
                int cryptedCharACSII = ch ^ k;
                cryptedArray[i] = Convert.ToByte(cryptedCharACSII);
                keyChecker++;
                if (keyChecker >= key.Length)
                {
                    keyChecker = 0;
                }
            }
            return cryptedArray;
        }

        private string decrypt(byte[] cryptedArray)
        {
            byte[] key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

            // A null input gives an empty array, which decodes to an empty string.
            byte[] decryptedArray = new byte[cryptedArray == null ? 0 : cryptedArray.Length];

            string receivedString = string.Empty;
            if (cryptedArray != null)
            {
                int keyChecker = 0;
                int keyLength = key.Length;
                for (int i = 0; i < cryptedArray.Length; i++)
                {
                    int ch = Convert.ToInt32(cryptedArray[i]);
                    int k = Convert.ToInt32(key[keyChecker]);
                    int decryptedCharACSII = ch ^ k;
                    decryptedArray[i] = Convert.ToByte(decryptedCharACSII);
                    keyChecker++;
                    if (keyChecker >= key.Length)
                    {
                        keyChecker = 0;
                    }
                }
            }

            receivedString = Encoding.Unicode.GetString(decryptedArray);
            if (receivedString.Contains("\0"))
            {
                // Keeps only the text before the terminator written by Encrypt.
                receivedString = receivedString.Substring(0, receivedString.IndexOf('\0'));
            }
            if (receivedString == "\0")
            {
                receivedString = String.Empty;
            }
            return receivedString;
        }
    }
}
