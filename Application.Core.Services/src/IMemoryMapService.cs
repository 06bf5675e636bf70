/*
 * Converts between raw configuration bytes and a Config object, and reads or writes single
 * parameters inside a Config. Deserialize and Verify take bytes, Serialize produces them, and the
 * Get and Set methods act on a Config that already exists.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace Application.Core.Services
{
    public interface IMemoryMapService
    {
        /// <summary>
        /// checkCrc controls whether the CRC of the bytes is checked; DeviceType.None means the
        /// type is not forced.
        /// </summary>
        Config Deserialize(byte[] config, bool checkCrc = true, DeviceType forceDeviceType = DeviceType.None);
        /// <summary>
        /// memorySizeLimit defaults to 0 when the caller passes none.
        /// </summary>
        byte[] Serialize(Config config, int memorySizeLimit = 0);
        void SetParam(Config config, Param param);
        /// <summary>
        /// The generic forms select the parameter by its type T; any extra args are passed as a
        /// params array.
        /// </summary>
        void SetParam<T>(Config config, object value, params object[] args) where T : Param;
        T GetParam<T>(Config config, params object[] args) where T : Param;
        T GetDtaParam<T>(Config config, params object[] args) where T : DtaParamInPoolData;
        void SetDtaParam<T>(Config config, object value, params object[] args) where T : DtaParamInPoolData;
        /// <summary>
        /// stringWithZero defaults to true.
        /// </summary>
        void SetDtaParam(Config config, DtaParamInPoolData value, bool stringWithZero = true);
        /// <summary>
        /// Reports pass or fail as the bool result, with detail in the out message.
        /// </summary>
        bool Verify(byte[] configByteArray, out string message);
    }
}
