using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Application.Core.Cryptography
{
    /// <summary>
    /// Wraps the feedback cipher with a key derived from a passphrase. While disabled, data passes
    /// through unchanged.
    /// </summary>
    public class TEA
    {
        private byte[] key;
        private BlockCipher.CFB encryptor;
        private bool enabled;

        public bool Enabled { get { return enabled; } }

        public string Key
        {
            // Gives 32 uppercase hex digits with no dashes.
            get { return ByteArrayToString(key); }
            set
            {
                // Each non-empty key creates a fresh CFB, so both registers restart. A null or
                // empty value only disables; the previous key stays stored.
                if (!String.IsNullOrEmpty(value))
                {
                    key = CreateKey(value);
                    enabled = true;
                    encryptor = new BlockCipher.CFB();
                }
                else
                {
                    enabled = false;
                }
            }
        }

        public TEA()
        {
            key = new byte[BlockCipher.ECB.KeyLength];
            // Key = 16 Bytes / 2 Longs (8Bytes each)
            enabled = false;
        }

        /// <summary>
        /// Encrypt using the key set through Key.
        /// It works using the CFB Scheme
        /// </summary>
        /// <param name="data">A byte array of any length</param>
        /// <returns>The data encrypted</returns>
        public byte[] Encrypt(byte[] data)
        {
            // While disabled, the same array instance is returned, not a copy.
            return enabled ? encryptor.Encrypt(data, key) : data;
        }

        /// <summary>
        /// Decrypt using the key set through Key.
        /// It works using the CFB Scheme
        /// </summary>
        /// <param name="data">A byte array of any length</param>
        /// <returns>The data decrypted</returns>
        public byte[] Decrypt(byte[] data)
        {
            return enabled ? encryptor.Decrypt(data, key) : data;
        }

        /// <summary>
        /// Gets the 16 first bytes (in hex-string) from the str given SHA1 digest
        /// </summary>
        /// <param name="str">A string to hash</param>
        /// <returns>The first 16 bytes of the SHA1 hashed key in a String Format of 32 chars. (16*2)</returns>
        private static string Get16BytesSha1Hash(string str)
        {
            var SHA1 = new SHA1CryptoServiceProvider();
            // SHA-1 gives 20 bytes. Only the first 16 are kept, as 32 lowercase hex digits, which
            // matches KeyLength.
            return BitConverter.ToString(SHA1.ComputeHash(Encoding.UTF8.GetBytes(str.ToCharArray())), 0, 16).ToLower().Replace("-", "");
        }

        #region HELPERS

        private static string ByteArrayToString(byte[] byteArray)
        {
            return BitConverter.ToString(byteArray).Replace("-", "");
        }

        private static byte[] StringToByteArray(string hex)
        {
            int NumChars = hex.Length;
            var bytes = new byte[NumChars / 2];
            // Needs an even number of hex digits; with an odd count the last Substring throws.
            for (int i = 0; i < NumChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }
        #endregion

        public static byte[] CreateKey(string data)
        {
            return StringToByteArray(Get16BytesSha1Hash(data));
        }
    }
}
