/*
 * Holds a device configuration as eleven typed parameter collections, one for each parameter type.
 * Every lookup goes through GetParams(ParamType), which picks the collection for a type. A
 * parameter is identified by its type and index: GetParam and SetParam use that pair to find an
 * existing entry, SetParam then inserts or updates it, and Merge copies source parameters through
 * SetParam. Equality compares the collections type by type and position by position, while the
 * group methods gather the parameters of one ParamGroup from all collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Utils;

namespace Application.Core.Domain.MemoryMap
{
	public class Config
	{
		public ConfigHeader ConfigHeader { get; set; }

		/// <summary>
		/// Reads the device type from the word parameter with index 1. Any exception while finding
		/// or casting that value, such as a missing entry or a boxed value that is not a ushort,
		/// gives DeviceType.None.
		/// </summary>
		public Device.DeviceType DeviceType
		{
			get
			{
				try
				{
					return (DeviceType)(ushort)GetParam(new WordParam(1)).ObjectValue;
				}
				catch
				{
					return DeviceType.None;
				}
			}
		}

		public ParamCollection<ByteParam> ByteParams { get; set; }
		public ParamCollection<WordParam> WordParams { get; set; }
		public ParamCollection<DwordParam> DwordParams { get; set; }
		public ParamCollection<Str8Param> Str8Params { get; set; }
		public ParamCollection<Str16Param> Str16Params { get; set; }
		public ParamCollection<Str32Param> Str32Params { get; set; }
		public ParamCollection<Str64Param> Str64Params { get; set; }
		public ParamCollection<Str128Param> Str128Params { get; set; }
		public ParamCollection<Str256Param> Str256Params { get; set; }
		public ParamCollection<DtaParam> DtaParams { get; set; }
		public ParamCollection<StrParam> StrParams { get; set; }

		public int ByteSize { get; set; }

		public Config()
		{
			ByteParams = new ParamCollection<ByteParam>();
			WordParams = new ParamCollection<WordParam>();
			DwordParams = new ParamCollection<DwordParam>();
			Str8Params = new ParamCollection<Str8Param>();
			Str16Params = new ParamCollection<Str16Param>();
			Str32Params = new ParamCollection<Str32Param>();
			Str64Params = new ParamCollection<Str64Param>();
			Str128Params = new ParamCollection<Str128Param>();
			Str256Params = new ParamCollection<Str256Param>();
			DtaParams = new ParamCollection<DtaParam>();
			StrParams = new ParamCollection<StrParam>();
		}

		/// <summary>
		/// Maps a parameter type to its collection; a type not listed in the switch returns null.
		/// </summary>
		public ParamCollection GetParams(ParamType type)
		{
			ParamCollection paramCollection = null;
			switch (type)
			{
				case ParamType.Byte:
					paramCollection = ByteParams;
					break;
				case ParamType.Word:
					paramCollection = WordParams;
					break;
				case ParamType.Dword:
					paramCollection = DwordParams;
					break;
				case ParamType.Str8:
					paramCollection = Str8Params;
					break;
				case ParamType.Str16:
					paramCollection = Str16Params;
					break;
				case ParamType.Str32:
					paramCollection = Str32Params;
					break;
				case ParamType.Str64:
					paramCollection = Str64Params;
					break;
				case ParamType.Str128:
					paramCollection = Str128Params;
					break;
				case ParamType.Str256:
					paramCollection = Str256Params;
					break;
				case ParamType.Dta:
					paramCollection = DtaParams;
					break;
				case ParamType.Str:
					paramCollection = StrParams;
					break;
			}
			return paramCollection;
		}

		/// <summary>
		/// Uses only the Type and Index of the argument as a key and returns the entry held in the
		/// collection, not the argument.
		/// </summary>
		public Param GetParam(Param param)
		{
			return GetParams(param.Type).Get(param.Index);
		}

		/// <summary>
		/// Stores the argument object itself when no entry has its type and index; otherwise it
		/// updates the stored entry in place.
		/// </summary>
		public void SetParam(Param param, bool updateGroup = true)
		{
			var paramCollection = GetParams(param.Type);
			var paramExist = GetParam(param);
			if (paramExist == null)
			{
				paramCollection.Add(param);
			}
			else
			{
				// A null value leaves an existing entry untouched, group included, so a null value
				// can never clear a stored value.
				if (param.ObjectValue == null)
					return;

				paramExist.ObjectValue = param.ObjectValue;
				// With updateGroup false, only the value changes and the entry keeps its current
				// group.
				if (updateGroup)
				{
					paramExist.Group = param.Group;
				}
			}
		}

		/// <summary>
		/// Copies every parameter of configSrc into this config through SetParam, one collection at
		/// a time. Parameters that exist only here are kept, and word index 1, which DeviceType
		/// reads, is never overwritten.
		/// </summary>
		public void Merge(Config configSrc, bool updateGroup = true)
		{
			foreach (var byteParam in configSrc.ByteParams)
			{
				SetParam(configSrc.GetParam(byteParam), updateGroup);
			}

			//Can not change device type
			foreach (var wordParam in configSrc.WordParams.Where(wordParam => wordParam.Index != 1))
			{
				SetParam(configSrc.GetParam(wordParam), updateGroup);
			}

			foreach (var dwordParam in configSrc.DwordParams)
			{
				SetParam(configSrc.GetParam(dwordParam), updateGroup);
			}

			foreach (var str8Param in configSrc.Str8Params)
			{
				SetParam(configSrc.GetParam(str8Param), updateGroup);
			}

			foreach (var str16Param in configSrc.Str16Params)
			{
				SetParam(configSrc.GetParam(str16Param), updateGroup);
			}

			foreach (var str32Param in configSrc.Str32Params)
			{
				SetParam(configSrc.GetParam(str32Param), updateGroup);
			}

			foreach (var str64Param in configSrc.Str64Params)
			{
				SetParam(configSrc.GetParam(str64Param), updateGroup);
			}

			foreach (var str128Param in configSrc.Str128Params)
			{
				SetParam(configSrc.GetParam(str128Param), updateGroup);
			}

			foreach (var str256Param in configSrc.Str256Params)
			{
				SetParam(configSrc.GetParam(str256Param), updateGroup);
			}

			foreach (var dtaParam in configSrc.DtaParams)
			{
				SetParam(configSrc.GetParam(dtaParam), updateGroup);
			}

			foreach (var strParam in configSrc.StrParams)
			{
				SetParam(configSrc.GetParam(strParam), updateGroup);
			}
		}

		/// <summary>
		/// Checks, for every ParamType, that the counts match, then compares values by position
		/// using Get(index) on both sides. The first mismatch is logged as a warning and returns
		/// false. Groups are not compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			var log = NLog.LogManager.GetCurrentClassLogger();

			var secondConfig = obj as Config;
			if (secondConfig == null)
				return false;

			foreach (var type in Enum.GetValues(typeof(ParamType)).Cast<ParamType>())
			{
				var paramsCollectionFirst = GetParams(type);
				var paramsCollectionSecond = secondConfig.GetParams(type);

				if (paramsCollectionFirst.Count != paramsCollectionSecond.Count)
				{
					log.Warn($"Different {type} ParamSet.Count: First: {paramsCollectionFirst.Count} != Second: {paramsCollectionSecond.Count}");
					return false;
				}

				for (var index = 0; index < paramsCollectionSecond.Count; index++)
				{
					var firstParam = paramsCollectionFirst.Get(index);
					var secondParam = paramsCollectionSecond.Get(index);

					// Values are compared with object Equals, so boxed numbers match only when
					// their types match; for example, byte 5 and int 5 differ.
					if (!firstParam.ObjectValue.Equals(secondParam.ObjectValue))
					{
						log.Warn($"Differences: {firstParam.Type}[{firstParam.Index}] {firstParam.ObjectValue}, {secondParam.Type}[{secondParam.Index}] {secondParam.ObjectValue}");
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns false for a null config or on any exception. Otherwise it returns true only when
		/// DifferenceWith reports nothing between the two configs' parameters in the group.
		/// </summary>
		public bool ParamsGroupMatches(Config secondConfig, ParamGroup paramGroup)
		{
			if (secondConfig == null)
				return false;

			try
			{
				var firstParams = GetParams(paramGroup);
				var secondParams = secondConfig.GetParams(paramGroup);
				var result = firstParams.DifferenceWith(secondParams);
				if (result.Any())
					return false;
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Walks the collections in ParamType enum order, so the list is ordered by type first and
		/// then by each collection's own order.
		/// </summary>
		public List<Param> GetParams(ParamGroup paramGroup)
		{
			var selectedParams = new List<Param>();
			foreach (var type in Enum.GetValues(typeof(ParamType)).Cast<ParamType>())
			{
				var paramCollection = GetParams(type);
				selectedParams.AddRange(paramCollection.Params.Where(p => p.Group == paramGroup));
			}

			return selectedParams;
		}
	}
}
