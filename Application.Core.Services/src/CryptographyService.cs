using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Application.Core.Services
{
    /// <summary>
    /// Encryption of configuration files and panel data with the platform's AES.
    /// AES128/AES256 Encode writes a random 16-byte IV followed by the AES-CBC (PKCS7) cipher text;
    /// Decode reads the same layout. Users are encrypted with AES-256 under a key bound to the EMI
    /// header (the additional data). A memory map sent to a panel is followed by its CRC-32 and
    /// the whole block is XOR-ed with a key chain made from the panel serial number, starting at
    /// the given chain index; decoding applies the same chain and keeps the length.
    /// </summary>
    public class CryptographyService : ICryptographyService
    {
        private const int IvSize = 16;
        private const int ChainBlockSize = 16;

        private const string Aes128KeySeed = "Application.Core.Services.CryptographyService.AES128";
        private const string Aes256KeySeed = "Application.Core.Services.CryptographyService.AES256";
        private const string UsersKeySeed = "Application.Core.Services.CryptographyService.Users";
        private const string MemoryMapKeySeed = "Application.Core.Services.CryptographyService.MemoryMap";

        private readonly byte[] _aes128Key;
        private readonly byte[] _aes256Key;
        private readonly ICrcService _crcService;

        public CryptographyService()
        {
            _aes128Key = DeriveKey(Aes128KeySeed, null).Take(16).ToArray();
            _aes256Key = DeriveKey(Aes256KeySeed, null);
            _crcService = new CrcService();
        }

        #region Memory map

        public byte[] DecodeMemoryMap(byte[] memoryMap, uint serialNumber, int randomChainStartIndex)
        {
            // The trailing CRC part comes out plain as well; callers cut the map at the pool end
            // taken from the decoded header.
            return ApplyChain(memoryMap, serialNumber, randomChainStartIndex);
        }

        public byte[] EncodeMemoryMap(byte[] memoryMap, uint serialNumber, int randomChainStartIndex)
        {
            var crc = BitConverter.GetBytes(_crcService.GetCrc32(memoryMap)).Reverse();
            var plain = memoryMap.Concat(crc).ToArray();
            return ApplyChain(plain, serialNumber, randomChainStartIndex);
        }

        #endregion

        #region Users

        public byte[] DecodeUsers(byte[] encodedUsersData, byte[] additionalData)
        {
            return Decrypt(encodedUsersData, DeriveKey(UsersKeySeed, additionalData));
        }

        public byte[] EncodeUsers(byte[] decodedUsersData, byte[] additionalData)
        {
            return Encrypt(decodedUsersData, DeriveKey(UsersKeySeed, additionalData));
        }

        #endregion

        #region AES

        public byte[] AES128Decode(byte[] encodedData)
        {
            return Decrypt(encodedData, _aes128Key);
        }

        public byte[] AES128Encode(byte[] decodedData)
        {
            return Encrypt(decodedData, _aes128Key);
        }

        public byte[] AES256Decode(byte[] encodedData)
        {
            return Decrypt(encodedData, _aes256Key);
        }

        public byte[] AES256Encode(byte[] decodedData)
        {
            return Encrypt(decodedData, _aes256Key);
        }

        public string AES256Decode(string encodedData)
        {
            if (string.IsNullOrEmpty(encodedData))
            {
                return string.Empty;
            }

            return Encoding.UTF8.GetString(AES256Decode(Convert.FromBase64String(encodedData)));
        }

        public string AES256Encode(string decodedData)
        {
            return Convert.ToBase64String(AES256Encode(Encoding.UTF8.GetBytes(decodedData ?? string.Empty)));
        }

        #endregion

        #region Private

        private static byte[] DeriveKey(string seed, byte[] additionalData)
        {
            using (var sha = SHA256.Create())
            {
                var seedBytes = Encoding.UTF8.GetBytes(seed);
                var input = additionalData == null ? seedBytes : seedBytes.Concat(additionalData).ToArray();
                return sha.ComputeHash(input);
            }
        }

        private static byte[] Encrypt(byte[] data, byte[] key)
        {
            if (data == null)
            {
                return new byte[0];
            }

            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.GenerateIV();

                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var encryptor = aes.CreateEncryptor())
                    {
                        var cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                        output.Write(cipher, 0, cipher.Length);
                    }

                    return output.ToArray();
                }
            }
        }

        private static byte[] Decrypt(byte[] data, byte[] key)
        {
            // Nothing was stored, so there is nothing to decrypt.
            if (data == null || data.Length == 0)
            {
                return new byte[0];
            }

            if (data.Length < IvSize * 2 || data.Length % IvSize != 0)
            {
                throw new CryptographicException("Encrypted data has a wrong length");
            }

            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.IV = data.Take(IvSize).ToArray();

                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, IvSize, data.Length - IvSize);
                }
            }
        }

        /// <summary>
        /// XOR with the key chain of the serial number: chain byte n is byte n % 16 of the AES
        /// encryption of block counter n / 16 under a key made from the serial number.
        /// </summary>
        private static byte[] ApplyChain(byte[] data, uint serialNumber, int chainStartIndex)
        {
            if (data == null)
            {
                return new byte[0];
            }

            var result = new byte[data.Length];
            var key = DeriveKey(MemoryMapKeySeed, BitConverter.GetBytes(serialNumber));

            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;

                using (var encryptor = aes.CreateEncryptor())
                {
                    var counter = new byte[ChainBlockSize];
                    var chainBlock = new byte[ChainBlockSize];
                    long currentBlock = -1;

                    for (int i = 0; i < data.Length; i++)
                    {
                        long chainIndex = (long)chainStartIndex + i;
                        long blockIndex = chainIndex / ChainBlockSize;
                        if (blockIndex != currentBlock)
                        {
                            Array.Clear(counter, 0, counter.Length);
                            Array.Copy(BitConverter.GetBytes(blockIndex), counter, sizeof(long));
                            encryptor.TransformBlock(counter, 0, ChainBlockSize, chainBlock, 0);
                            currentBlock = blockIndex;
                        }

                        result[i] = (byte)(data[i] ^ chainBlock[chainIndex % ChainBlockSize]);
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
