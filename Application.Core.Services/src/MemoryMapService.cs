/*
 * Converts between a binary configuration memory map and a Config object whose parameters are
 * grouped by type. The constructor uses reflection to build one reference instance per concrete
 * parameter (per index for blocked types); decoding copies their Group onto the parameters it
 * reads. Deserialize reads the header, walks each type's section, then loads the DTA pool and
 * optionally checks the CRC and forces the device type. Serialize rebuilds the header and DTA
 * addresses from the collections, writes header, parameters and pool, runs Verify only for
 * logging, and finally stamps the CRC. The Get/Set helpers read and write single values through
 * Config, expanding group parameters into their items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Application.Core.Domain;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Exceptions;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;
using NLog;

namespace Application.Core.Services
{
    public class MemoryMapService : IMemoryMapService
    {
        #region Fields

        private readonly IBinarySerializeService _serializeService;
        private readonly ICryptographyService _cryptographyService;
        private readonly ICrcService _crcService;
        private readonly Logger _logger;

        /// <summary>
        /// Width of the leading CRC field; CRC calculation and checking both skip this many bytes
        /// at the start of the map.
        /// </summary>
        private readonly int IntSize = 4;
        /// <summary>
        /// Base parameter classes. The constructor searches for their concrete subclasses, and
        /// Verify builds one instance of each to read its section type and record length.
        /// </summary>
        private readonly Type[] _paramBaseTypes = { typeof(WordParam), typeof(DwordParam), typeof(DtaParam), typeof(ByteParam), typeof(StrParam), typeof(Str8Param), typeof(Str16Param), typeof(Str32Param), typeof(Str64Param), typeof(Str128Param), typeof(Str256Param) };

        /// <summary>
        /// Filled once in the constructor and only read afterwards.
        /// </summary>
        private List<Type> _paramTypes = new List<Type>();
        /// <summary>
        /// Reference parameters that DeserializeParams matches by Index to copy their Group onto
        /// freshly decoded parameters; its contents do not change after construction.
        /// </summary>
        private List<Param> _configParamsBase = new List<Param>();

        #endregion

        public MemoryMapService(
            IBinarySerializeService serializeService,
            ICryptographyService cryptographyService,
            ICrcService crcService)
        {
            _serializeService = serializeService;
            _cryptographyService = cryptographyService;
            _crcService = crcService;
            _logger = LogManager.GetCurrentClassLogger();

            // створити список всіх можливих типів параметрів
            var mapTypes = typeof(TalrolorDeviceType).Assembly.GetTypes();
            // Only concrete subclasses of the base parameter types declared in the TalrolorDeviceType
            // assembly are collected.
            _paramTypes.AddRange(_paramBaseTypes.SelectMany(type => mapTypes.Where(t => t.IsSubclassOf(type) && !t.IsAbstract)));

            // cтворити список унікальних параметрів для порівняння при декодуванні карти пам'яті
            foreach (var type in _paramTypes)
            {
                // Blocked types need a constructor taking one int. Index 0 is used only to read
                // MemoryBlocks; for example, blocks of sizes 3 and 5 give eight instances built
                // with arguments 0 to 7.
                if (type.GetInterfaces().Contains(typeof(IBlockedIndexesParam)))
                {
                    var blocksSize = (Activator.CreateInstance(type, 0) as IBlockedIndexesParam).MemoryBlocks.Sum(b => b.Size);
                    for (var i = 0; i < blocksSize; i++)
                    {
                        _configParamsBase.Add(Activator.CreateInstance(type, i) as Param);
                    }
                }
                else
                {
                    // Non-blocked types need a parameterless constructor, otherwise Activator
                    // throws while the service is being built.
                    _configParamsBase.Add(Activator.CreateInstance(type) as Param);
                }
            }
        }

        #region Serialization

        /// <summary>
        /// The header is read first because its section ranges locate every parameter group. The
        /// pool is loaded only after the DTA parameters, because each DtaParam's Address comes from
        /// the Dta section. A CRC mismatch throws WrongCrcException. A forceDeviceType of 0 means
        /// the stored device type is left unchanged.
        /// </summary>
        public Config Deserialize(byte[] configByteArray, bool checkCrc = true, DeviceType forceDeviceType = 0)
        {
            var configHeader = _serializeService.Deserialize<ConfigHeader>(configByteArray);
            var config = new Config()
            {
                ConfigHeader = configHeader
            };

            ((ParamCollection)config.WordParams).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<WordParam>()));
            ((ParamCollection)config.DwordParams).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<DwordParam>()));
            ((ParamCollection)config.DtaParams).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<DtaParam>()));
            ((ParamCollection)config.ByteParams).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<ByteParam>()));
            ((ParamCollection)config.StrParams).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<StrParam>()));
            ((ParamCollection)config.Str8Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str8Param>()));
            ((ParamCollection)config.Str16Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str16Param>()));
            ((ParamCollection)config.Str32Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str32Param>()));
            ((ParamCollection)config.Str64Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str64Param>()));
            ((ParamCollection)config.Str128Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str128Param>()));
            ((ParamCollection)config.Str256Params).Set(DeserializeParams(configHeader, configByteArray, _configParamsBase.OfType<Str256Param>()));
            // Records the length of the input array, including any bytes past the pool end.
            config.ByteSize = configByteArray.Length;

            DeserializeDtaPool(configByteArray, config);

            if (checkCrc)
            {
                CheckCrcValue(config.ConfigHeader, configByteArray);
            }

            if (forceDeviceType != 0)
            {
                CheckDeviceType(forceDeviceType, config);
            }

            return config;
        }

        /// <summary>
        /// Treats the Word parameter built with argument 1 as the device type. When it differs from
        /// the forced value, the change is logged and the stored value is overwritten through
        /// Config.SetParam.
        /// </summary>
        private void CheckDeviceType(DeviceType forceDeviceType, Config config)
        {
            var deviceType = (ushort)forceDeviceType;
            var deviceTypeInMap = (ushort)config.GetParam(new WordParam(1)).ObjectValue;
            if (deviceTypeInMap != deviceType)
            {
                _logger.Info($"DeviceType in memory map ({deviceTypeInMap}) incorrect, changed to {deviceType} ({forceDeviceType})");
                var deviceTypeParam = new WordParam(1);
                deviceTypeParam.Value = deviceType;
                config.SetParam(deviceTypeParam, true);
            }
        }

        /// <summary>
        /// Order matters here. Shrinking must come before the header is rebuilt, because section
        /// sizes come from each collection's highest index. The header step also assigns DTA
        /// addresses before SerializeParams writes them. The CRC is written last because it covers
        /// every byte after the first four.
        /// </summary>
        public byte[] Serialize(Config config, int memorySizeLimit = 0)
        {
            var result = new List<byte>();
            ShrinkSmsMessages(config);
            UpdateConfigHeader(config);
            
            result.AddRange(SerializeConfigHeader(config));
            result.AddRange(SerializeParams(config));
            result.AddRange(SerializePool(config));
            var array = result.ToArray();

            string message;
            // A failed verification is only logged; the array is still returned with its CRC
            // applied.
            if (Verify(array, out message))
            {
                _logger.Info("Configuration map ok");
            }
            else
            {
                _logger.Error("Configuration map error (" + message + ")");
            }

            UpdateCrc(array);

            return array;
        }
        
        /// <summary>
        /// Acts only when Str32 parameters exist and the highest index is below 227. In that case,
        /// all Str32 parameters with an index above 200 are removed. For example, a highest index
        /// of 210 drops indexes 201 to 210, while a highest index of 227 or more keeps them all.
        /// </summary>
        private void ShrinkSmsMessages(Config config)
        {
            var lastSmsParam = config.Str32Params.OrderBy(e => e.Index).LastOrDefault();
            if (lastSmsParam != null && lastSmsParam.Index < 227)
            {
                foreach (var param in config.Str32Params.Where(e => e.Index > 200))
                {
                    config.Str32Params.Remove(param);
                    _logger.Info($"Remove from memoryMap: {param.ToDebugString()}");
                }
            }
        }

        /// <summary>
        /// Performs structural checks only and never throws for a bad layout. The first failed rule
        /// sets the message and returns false. The checks run in this order: section count, pool
        /// bounds, each section's range and alignment, DTA block sizes, then overlap between
        /// sections.
        /// </summary>
        public bool Verify(byte[] configByteArray, out string message)
        {
            var result = true;
            message = "";
            var configHeader = _serializeService.Deserialize<ConfigHeader>(configByteArray);

            // проверить длину конфигурки, указатели в заголовке и параметры
            var cfgSize = configByteArray.Length;
            // The pool must lie between the end of the fixed header and the end of the array, with
            // its end not before its begin.
            int poolBeg = (int) configHeader.PoolAddressBegin;
            int poolEnd = (int) configHeader.PoolAddressEnd;
            var sections = (List<SectionRange>) configHeader.SectionRanges;
            var sectionsCount = sections.Count();
            var paramTypesCount = Enum.GetValues(typeof(ParamType)).Length;
            // The header must hold one range for each ParamType value, because ranges are indexed
            // by the numeric ParamType below.
            if (sectionsCount != paramTypesCount)
            {
                message = "Wrong number of parameters";
                return false;
            }

            if ((poolEnd >= poolBeg) &&
                (poolBeg >= ConfigHeader.ConstLength) &&
                (poolEnd >= ConfigHeader.ConstLength) &&
                (poolBeg <= cfgSize) &&
                (poolEnd <= cfgSize))
            {
            }
            else
            {
                message = "Bad pool parameters in header";
                return false;
            }

            foreach (var paramType in _paramBaseTypes)
            {
                var param = Activator.CreateInstance(paramType, 0) as Param;
                var paramParamType = param.Type;
                var paramLength = param.Length;
                var range = sections[(byte) paramParamType];
                var begin = range.Begin;
                var end = range.End;
                // A range of 0 to 0 or -1 to -1 marks an absent section and is skipped before the
                // bounds checks.
                if ((begin == 0) && (end == 0))
                {
                    continue;
                }

                if ((begin == -1) && (end == -1))
                {
                    continue;
                }

                if (begin == end) continue;
                if (begin > end)
                {
                    message = $"{paramParamType} params: negative range";
                    return false;
                }

                // Parameter sections must sit between the fixed header and the start of the pool.
                if ((begin < ConfigHeader.ConstLength) || (begin > poolBeg))
                {
                    message = $"{paramParamType} params: range begin outside of params space";
                    return false;
                }

                if ((end < ConfigHeader.ConstLength) || (end > poolBeg))
                {
                    message = $"{paramParamType} params: range end outside of params space";
                    return false;
                }

                // The section length must be a whole number of records. For example, 14 bytes of
                // 4-byte records fails.
                if ((end - begin) % paramLength > 0)
                {
                    message = $"{paramParamType} params: range not aligned with param size";
                    return false;
                }

                // Dta records hold pool addresses. Each referenced block starts with two ints, the
                // allocated size and then the used size, followed by the data.
                if (paramParamType == ParamType.Dta)
                {
                    var dtaParamsCount = (end - begin) / paramLength;
                    // One extra slot holds poolEnd as a closing address for the size calculation.
                    var dtaParamsAddrsArray = new int[dtaParamsCount + 1];
                    var dtaParamsAddrsCount = 0;
                    for (var i = 0; i < dtaParamsCount; i++)
                        // вытащить адреса DTA параметров
                    {
                        var dtaAddress = Functions.GetInt(configByteArray, (begin + i * paramLength));
                        // An address of 0 or -1 means the slot has no pool block.
                        if (dtaAddress == 0 || dtaAddress == -1) continue;
                        if ((dtaAddress < poolBeg) || (dtaAddress >= poolEnd))
                        {
                            message = $"{paramParamType}{i}: address out of pool range";
                            return false;
                        }

                        dtaParamsAddrsArray[dtaParamsAddrsCount++] = dtaAddress;
                    }

                    // poolEnd is added as a closing address, so each block's size is the gap to
                    // the next start address. For example, a block at 100 followed by one at 140
                    // has size 40. Only the filled slots are sorted; the unused ones stay behind.
                    dtaParamsAddrsArray[dtaParamsAddrsCount] = poolEnd;
                    Array.Sort(dtaParamsAddrsArray, 0, dtaParamsAddrsCount + 1);
                    for (var i = 0; i < dtaParamsAddrsCount; i++)
                    {
                        var size = dtaParamsAddrsArray[i + 1] - dtaParamsAddrsArray[i];
                        var allocatedSize = Functions.GetInt(configByteArray, dtaParamsAddrsArray[i]);
                        var usedSize = Functions.GetInt(configByteArray, dtaParamsAddrsArray[i] + 4);
                        if (usedSize > allocatedSize)
                        {
                            message = $"{paramParamType}{i}: used > allocated";
                            return false;
                        }

                        // Both sizes must fit within the gap minus the 8 header bytes. For
                        // example, with a 40-byte gap, an allocated or used size of 33 fails and
                        // 32 passes.
                        if ((allocatedSize < 0) || (allocatedSize > size - 8))
                        {
                            message = $"{paramParamType}{i}: allocatedSize out of param space";
                            return false;
                        }

                        if ((usedSize < 0) || (usedSize > size - 8))
                        {
                            message = $"{paramParamType}{i}: usedSize out of param space";
                            return false;
                        }
                    }
                }
            }

            // собрать все в один список и просмотреть что разделы не пересекаются
            var ranges = new ulong[sectionsCount];
            for (var i = 0; i < sectionsCount; i++)
            {
                // Packs Begin into the high 32 bits and End into the low 32 bits, so sorting the
                // numbers sorts sections by begin and then by end. For example, begin 64 and end
                // 80 give 64·2³² + 80.
                ranges[i] = ((ulong) sections[i].Begin << 32) + (ulong) sections[i].End;
            }

            Array.Sort(ranges);

            var prevEnd = 0u;
            for (var i = 0; i < sectionsCount; i++)
            {
                var begin = (uint) ((ranges[i] >> 32) & 0xFFFFFFFF);
                var end = (uint) (ranges[i] & 0xFFFFFFFF);
                // A section may start exactly where the previous one ends, so empty, adjacent
                // sections pass.
                if (i > 0 && begin < prevEnd)
                {
                    message = "Param ranges overlap";
                    return false;
                }

                prevEnd = end;
            }

            return result;
        }

        #endregion
        
        #region Params 

        /// <summary>
        /// Builds a blank T from args (passed to T's constructor) and fills it from the config. If
        /// the config has no such parameter, T keeps its constructor default.
        /// </summary>
        public T GetParam<T>(Config config, params object[] args) where T : Param
        {
            var emptyParam = (T)Activator.CreateInstance(typeof(T), args);
            emptyParam = (T) GetParam(config, emptyParam);
            return (T)emptyParam;
        }
        
        /// <summary>
        /// Group parameters are filled item by item, in place. A leaf parameter copies its
        /// ObjectValue only when Config finds a match, so a missing parameter is returned unchanged
        /// rather than as null.
        /// </summary>
        private Param GetParam(Config config, Param param)
        {
            if (param is GroupParam)
            {
                foreach (var item in (param as GroupParam).Items)
                    GetParam(config, item);
            }
            else
            {
                var confParam = config.GetParam(param);

                if (confParam != null)
                    param.ObjectValue = confParam.ObjectValue;
            }

            return param;
        }

        /// <summary>
        /// A null config or null param is ignored without error. Groups are written item by item
        /// with the same call.
        /// </summary>
        public void SetParam(Config config, Param param)
        {
            if (config == null || param == null)
                return;

            if (param is GroupParam)
            {
                foreach (var item in (param as GroupParam).Items)
                    SetParam(config, item);
            }
            else
            {
                config.SetParam(param, true);
            }
        }

        /// <summary>
        /// Accepts any integer type for Byte, Word and Dword. A bool becomes 0 or 1 first. Convert
        /// throws OverflowException for out-of-range values, such as 300 into a Byte. Strings are
        /// trimmed to one byte less than the parameter length. Dta accepts only byte[]. Any other
        /// pairing, including float or decimal numbers, throws.
        /// </summary>
        private object ToParamType(Param param, object value)
        {
            object result = false;
            var type = value.GetType();
            var set = false;
            var byteType = type == typeof(byte) || type == typeof(sbyte) || type == typeof(ushort) || type == typeof(short) || type == typeof(uint) || type == typeof(int) || type == typeof(ulong) || type == typeof(long);
            if (type == typeof(Boolean))
            {
                value = (byte)((bool)value ? 1 : 0);
                byteType = true;
            }

            switch (param.Type)
            {
                case ParamType.Byte:
                    set = byteType;
                    if (set)
                        result = Convert.ToByte(value);
                    break;
                case ParamType.Word:
                    set = byteType;
                    if (set)
                        result = Convert.ToUInt16(value);
                    break;
                case ParamType.Dword:
                    set = byteType;
                    if (set)
                        result = Convert.ToUInt32(value);
                    break;
                case ParamType.Str:
                case ParamType.Str8:
                case ParamType.Str16:
                case ParamType.Str32:
                case ParamType.Str64:
                case ParamType.Str128:
                case ParamType.Str256:
                    set = type == typeof(string);
                    if (set)
                        result = (value as string).ShortenStringToByteSize(param.Length - 1);
                    break;
                case ParamType.Dta:
                    set = type == typeof(byte[]);
                    if (set)
                        result = value;
                    break;
            }

            if (!set)
            {
                throw new Exception($"SetParam: cannot set {type} value to {param.Type.ToString()} Param ({param.GetType().Name})");
            }

            return result;
        }

        /// <summary>
        /// The args are passed to T's constructor to pick which parameter is written. The value is
        /// converted by ToParamType, which throws on an unsupported type.
        /// </summary>
        public void SetParam<T>(Config config, object value, params object[] args) where T : Param
        {
            if (config == null)
            {
                return;
            }

            T param = (T) Activator.CreateInstance(typeof(T), args);
            param.ObjectValue = ToParamType(param, value);
            SetParam(config, param);
        }
        #endregion
        
        #region Dta Params

        /// <summary>
        /// T is built with 0 only to learn its Index, which is used as a position in DtaParams.
        /// When there is no data, the blank T is returned. Otherwise T is decoded from the stored
        /// bytes, limited to UsedBytes.
        /// </summary>
        public T GetDtaParam<T>(Config config, params object[] args) where T : DtaParamInPoolData
        {
            var dtaParamInPoolData = (T) Activator.CreateInstance(typeof(T), 0);
            var dtaParam = config.DtaParams.ElementAt(dtaParamInPoolData.Index);
            var dtaData = dtaParam?.GetValue()?.Data;

            if (dtaData == null || dtaData.Length == 0)
                return dtaParamInPoolData;

            return _serializeService.Deserialize<T>(dtaData, false, dtaParam.GetValue().UsedBytes);
        }

        public void SetDtaParam<T>(Config config, object value, params object[] args) where T : DtaParamInPoolData
        {
            // Built only to carry the target Index and to wrap the value for serialization.
            var dtaParamInPoolData = (T) Activator.CreateInstance(typeof(T), 0);
            dtaParamInPoolData.Data = value;
            var dtaParam = config.DtaParams.ElementAt(dtaParamInPoolData.Index);

            var dtaData = _serializeService.Serialize((ISerializable)dtaParamInPoolData, stringWithZero: true);

            // The allocated size equals the used size, so the block has no slack. Because the next
            // Serialize recomputes addresses from AllocatedBytes, a larger value moves all later
            // blocks.
            var dtaParamInPool = new DtaParamInPool()
            {
                Data = dtaData,
                AllocatedBytes = dtaData.Length,
                UsedBytes = dtaData.Length
            };

            dtaParam.SetValue(dtaParamInPool);
        }
        
        /// <summary>
        /// Same as the generic overload but takes a ready value, and lets the caller choose whether
        /// strings are written with a terminating zero.
        /// </summary>
        public void SetDtaParam(Config config, DtaParamInPoolData value, bool stringWithZero = true)
        {
            byte[] dtaData = _serializeService.Serialize(value, stringWithZero: stringWithZero);

            var dtaParamInPool = new DtaParamInPool()
            {
                Data = dtaData,
                AllocatedBytes = dtaData.Length,
                UsedBytes = dtaData.Length
            };

            config.DtaParams.ElementAt(value.Index).SetValue(dtaParamInPool);
        }
        #endregion
        
        #region Private

        /// <summary>
        /// Checks the CRC over the bytes from offset 4 up to PoolAddressEnd. The count is
        /// PoolAddressEnd minus 4, so bytes after the pool end are not covered.
        /// </summary>
        private void CheckCrcValue(ConfigHeader configHeader, ICollection<byte> config)
        {
            var bytes = config
                .Skip(IntSize)
                .Take((int) configHeader.PoolAddressEnd - IntSize);
            if (!_crcService.CheckCrc32(bytes, configHeader.Crc32))
                throw new WrongCrcException();
        }

        /// <summary>
        /// Walks T's section in fixed-size steps and passes a running index to the deserializer.
        /// For example, a 16-byte section of 4-byte records yields four parameters with indexes 0
        /// to 3. A Group is copied only when a reference parameter has the same Index.
        /// </summary>
        private IList<T> DeserializeParams<T>(ConfigHeader configHeader, ICollection<byte> config, IEnumerable<T> baseParams)
            where T : Param
        {
            var list = new List<T>();
            T param = (T)Activator.CreateInstance(typeof(T), 0);
            var paramBegin = configHeader.SectionRanges.ElementAt((int) param.Type).Begin;
            var paramEnd = configHeader.SectionRanges.ElementAt((int) param.Type).End;

            int cfgPos = paramBegin;
            int cfgIndex = 0;
            while (cfgPos < paramEnd)
            {
                var parameter = (T) _serializeService.Deserialize<T>(config.Skip(cfgPos).ToArray(), false, cfgIndex);
                var baseParam = baseParams.Where(p => p.Index == parameter.Index);
                if (baseParam.Any())
                {
                    parameter.Group = baseParam.First().Group;
                }
                
                list.Add(parameter);
                cfgPos += param.Length;
                cfgIndex++;
            }

            return list;
        }

        /// <summary>
        /// An Address of 0 means the parameter has no pool block and keeps its current value.
        /// Otherwise the block is read big-endian, starting at that address.
        /// </summary>
        private void DeserializeDtaPool(byte[] configByteArray, Config config)
        {
            foreach (var dtaParam in config.DtaParams)
            {
                if (dtaParam.Address != 0)
                    using (var memoryStream = new MemoryStream(configByteArray.Skip(dtaParam.Address).ToArray()))
                    using (var reader = new BinaryReaderBigEndian(memoryStream))
                    {
                        dtaParam.GetValue().Deserialize(reader);
                    }
            }
        }

        /// <summary>
        /// Rebuilds the header from scratch with a zero CRC and version. The pool begins where
        /// section 9 ends. DTA addresses are then assigned from that point, and the address after
        /// the last block becomes the pool end.
        /// </summary>
        private void UpdateConfigHeader(Config config)
        {
            var sectionRanges = CreateSectionRanges(config);

            config.ConfigHeader = new ConfigHeader()
            {
                Crc32 = 0,
                Version = 0,
                PoolAddressBegin = (uint)sectionRanges[9 /*DtaType*/].End,
                Reserved = 0,
                SectionRanges = sectionRanges
            };

            var poolEnd = UpdateDtaParams(config);
            config.ConfigHeader.PoolAddressEnd = poolEnd;
        }

        /// <summary>
        /// Places blocks one after another in DtaParams order. Each takes AllocatedBytes plus 8
        /// header bytes. For example, with the pool starting at 500 and allocations of 10 and 20,
        /// the addresses are 500 and 518 and the pool ends at 546.
        /// </summary>
        private uint UpdateDtaParams(Config config)
        {
            int address = (int) config.ConfigHeader.PoolAddressBegin;
            foreach (var param in config.DtaParams)
            {
                param.Address = address;
                var dtaValue = param.GetValue();
                address += dtaValue.AllocatedBytes + 8;
            }

            return (uint) address;
        }

        /// <summary>
        /// Lays sections back to back from the end of the fixed header, in ParamType order. Each
        /// section's size is the record length times (MaxIndex + 1), so gaps between indexes still
        /// reserve space. For example, 4-byte records with MaxIndex 5 take 24 bytes. An empty
        /// collection gives a zero-length range.
        /// </summary>
        private List<SectionRange> CreateSectionRanges(Config config)
        {
            var sectionRanges = new List<SectionRange>();
            var address = ConfigHeader.ConstLength;
            foreach (ParamType paramType in Enum.GetValues(typeof (ParamType)))
            {
                var emptyParam = Param.GetEmpty(paramType, 0);
                var paramCollection = config.GetParams(paramType);
                sectionRanges.Add(
                    new SectionRange()
                    {
                        Begin = address,
                        End = address + emptyParam.Length * (paramCollection.Empty ? 0 : paramCollection.MaxIndex + 1)
                    });
                address = sectionRanges.Last().End;
            }

            return sectionRanges;
        }

        /// <summary>
        /// Pads the header with MemoryEmptyValue up to ConstLength, so the parameters start where
        /// the section ranges expect.
        /// </summary>
        private byte[] SerializeConfigHeader(Config config)
        {
            var result = new List<byte>(_serializeService.Serialize(config.ConfigHeader));
            result.AddRange(Enumerable.Repeat(Domain.MemoryMap.MemoryMap.MemoryEmptyValue, ConfigHeader.ConstLength - result.Count));
            return result.ToArray();
        }

        /// <summary>
        /// Uses the same ParamType order as CreateSectionRanges and fills missing indexes with
        /// empty parameters, keeping each record at the offset its index implies. For example, with
        /// indexes 0 and 3 present, empties are written for 1 and 2.
        /// </summary>
        private byte[] SerializeParams(Config config)
        {
            var result = new List<byte>();

            foreach (ParamType paramType in Enum.GetValues(typeof (ParamType)))
            {
                var paramIndex = -1;
                foreach (var param in config.GetParams(paramType).Params.OrderBy(e => e.Index))
                {
                    for (var i = paramIndex + 1; i < param.Index; i++)
                    {
                        var emptyParam = Param.GetEmpty(paramType, i);
                        result.AddRange(_serializeService.Serialize(emptyParam));
                    }

                    result.AddRange(_serializeService.Serialize(param));
                    paramIndex = param.Index;
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Writes blocks in DtaParams order, the same order UpdateDtaParams used to assign their
        /// addresses.
        /// </summary>
        private byte[] SerializePool(Config config)
        {
            var result = new List<byte>();

            foreach (var dtaParam in config.DtaParams)
            {
                result.AddRange(_serializeService.Serialize(dtaParam.GetValue()));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Computes the CRC over everything after the first four bytes. The CRC is reversed from
        /// BitConverter's host order, which gives big-endian on a little-endian machine, and is
        /// written at offset 0.
        /// </summary>
        private void UpdateCrc(byte[] result)
        {
            var crcBytes = BitConverter.GetBytes(_crcService.GetCrc32(result.Skip(IntSize).ToArray()))
                .Reverse()
                .ToArray();

            Functions.ReplaceArrayContent(result, crcBytes, 0);
        }

        #endregion
    }
}
