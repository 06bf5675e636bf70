/*
 * Contract for encoding and decoding data. Memory maps are keyed by serial number and a start
 * index, and user data by additional bytes. AES-128 and AES-256 work on bytes, and AES-256 also on
 * strings. Each Encode has a matching Decode.
 */
using System;

namespace Application.Core.Services
{
    public interface ICryptographyService
    {
        Byte[] DecodeMemoryMap(Byte[] memoryMap, UInt32 serialNumber, Int32 randomChainStartIndex);
        Byte[] EncodeMemoryMap(Byte[] memoryMap, UInt32 serialNumber, Int32 randomChainStartIndex);
        Byte[] DecodeUsers(Byte[] encodedUsersData, Byte[] additionalData);
        Byte[] EncodeUsers(Byte[] decodedUsersData, Byte[] additionalData);

        Byte[] AES128Decode(Byte[] encodedData);
        Byte[] AES128Encode(Byte[] decodedData);
        Byte[] AES256Decode(Byte[] encodedData);
        Byte[] AES256Encode(Byte[] decodedData);
        String AES256Decode(String encodedData);
        String AES256Encode(String decodedData);
    }
}
