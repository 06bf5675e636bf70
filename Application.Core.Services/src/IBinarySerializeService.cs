using System;
using Application.Core.Domain;

namespace Application.Core.Services
{
    public interface IBinarySerializeService
    {
        /// <summary>
        /// Byte order is chosen per call; big-endian (the memory map order) when not given. paramList is passed on to the type being read.
        /// </summary>
        T Deserialize<T>(Byte[] data, Boolean isLittleEndian = false, params object[] paramList) where T : ISerializable;
        /// <summary>
        /// stringWithZero defaults to true.
        /// </summary>
        Byte[] Serialize(ISerializable obj, Boolean isLittleEndian = false, Boolean stringWithZero = true);
    }
}
