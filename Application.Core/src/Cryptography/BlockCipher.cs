/*
 * Implements a 64-bit TEA-style block transform with a 16-byte key (ECB) and a byte-at-a-time
 * cipher feedback mode (CFB) built on it. CFB keeps an 8-byte shift register for each direction.
 * For each data byte it encrypts the register with ECB.Encrypt, XORs the first output byte with
 * the data byte, and shifts the ciphertext byte into the register. Registers live in the instance
 * and carry over between calls, so two sides stay in step only if they process the same bytes in
 * the same order from fresh instances.
 */
using System;

namespace Application.Core.Cryptography
{
    public static class BlockCipher
    {
        public class CFB
        {
            /// <summary>
            /// Each direction has its own register, so one instance can encrypt outgoing bytes and
            /// decrypt incoming bytes without either disturbing the other; the constructor zeroes
            /// both.
            /// </summary>
            private readonly byte[] IV_Encryption;
            private readonly byte[] IV_Decryption;

            public CFB()
            {
                IV_Encryption = new byte[8];
                IV_Decryption = new byte[8];
            }

            public byte[] Encrypt(byte[] input, byte[] key)
            {
                var output = new byte[input.Length];
                var IEncrypted = new byte[8];
                for (uint i = 0; i < input.Length; i++)
                {
                    // Only the first of the eight block-output bytes is used, so every data byte
                    // costs one full block encryption.
                    IEncrypted = ECB.Encrypt(IV_Encryption, key);
                    output[i] = (byte)(input[i] ^ IEncrypted[0]);
                    // Shifts the register left by one byte and appends the new ciphertext byte:
                    // r0..r7 becomes r1..r7 followed by c.
                    Array.Copy(IV_Encryption, 1, IV_Encryption, 0, IV_Encryption.Length - 1);
                    IV_Encryption[IV_Encryption.Length - 1] = output[i];
                }
                return output;
            }

            public byte[] Decrypt(byte[] input, byte[] key)
            {
                var output = new byte[input.Length];
                var IEncrypted = new byte[8];
                for (uint i = 0; i < input.Length; i++)
                {
                    var t = input[i];
                    // The register is fed the incoming ciphertext byte t, which is the same byte
                    // Encrypt appended, so both sides' registers hold identical contents after
                    // each byte.
                    IEncrypted = ECB.Encrypt(IV_Decryption, key);
                    output[i] = (byte)(t ^ IEncrypted[0]);
                    Array.Copy(IV_Decryption, 1, IV_Decryption, 0, IV_Decryption.Length - 1);
                    IV_Decryption[IV_Decryption.Length - 1] = t;
                }
                return output;
            }
        }

        public static class ECB
        {
            #region STATICS

            public const uint KeyLength = 16;
            public const uint BlockSize = 8;
            // From Little Endian Bytes to UInt
            private static uint GetUIntLittleEndian(byte[] bytes, uint offset)
            {
                // Needs four bytes from offset onward; for example, bytes 01 02 03 04 give
                // 0x04030201.
                return 0U
                    | bytes[offset]
                    | ((uint)bytes[offset + 1] << 8)
                    | ((uint)bytes[offset + 2] << 16)
                    | ((uint)bytes[offset + 3] << 24);
            }

            // Sets the 4 bytes of an UInt in the input array, in Little Endian order from offset
            private static void SetUIntLittleEndian(byte[] bytes, uint offset, uint value)
            {
                bytes[offset]       = (byte)(value & 0xFFU);
                bytes[offset + 1]   = (byte)((value >> 8) & 0xFFU);
                bytes[offset + 2]   = (byte)((value >> 16) & 0xFFU);
                bytes[offset + 3]   = (byte)((value >> 24) & 0xFFU);
            }

            #endregion

            /// <summary>
            /// The key must have at least 16 bytes and the input at least 8. Only the first 8 input
            /// bytes are read and written; the output keeps the input's length, and any later bytes
            /// stay zero. uint arithmetic wraps modulo 2^32 in the default unchecked context, and
            /// the rounds depend on that.
            /// </summary>
            public static byte[] Encrypt(byte[] input, byte[] key)
            {
                var Key = new uint[4];
                Key[0] = GetUIntLittleEndian(key, 0);
                Key[1] = GetUIntLittleEndian(key, 4);
                Key[2] = GetUIntLittleEndian(key, 8);
                Key[3] = GetUIntLittleEndian(key, 12);

                var y = GetUIntLittleEndian(input, 0);
                var z = GetUIntLittleEndian(input, 4);
                var output = new byte[input.Length];

                uint sum = 0;

                // Runs 32 rounds. Each round first advances sum by the fixed constant, then
                // updates each half from shifted copies of the other half, sum and two key words.
                for (uint i = 0; i < 32; i++)
                {
                    sum += 0x9E3779B9;
                    y += ((z << 4) + Key[0]) ^ (z + sum) ^ ((z >> 5) + Key[1]);
                    z += ((y << 4) + Key[2]) ^ (y + sum) ^ ((y >> 5) + Key[3]);
                }
                SetUIntLittleEndian(output, 0, y);
                SetUIntLittleEndian(output, 4, z);

                return output;
            }
        }
    }
}
