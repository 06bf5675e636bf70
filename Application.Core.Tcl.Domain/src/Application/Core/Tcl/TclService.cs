/*
 * Turns a smart-home configuration into flash sector images, one MultiData per rule and per scene.
 * For each item, GetTcl builds the script with TclBuilder around an action body from GetActions.
 * CreateMultiData then packs that script, a JSON copy of the item and a table of hashed events
 * behind a header with three part descriptors. Rules take sector ids first and scenes continue the
 * same count.
 */
using Application.Core.Domain;
using Application.Core.Tcl.Builder;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions;
using Application.Core.Tcl.Domain.Configuration;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.Events.Types.Scene;
using Application.Core.Tcl.Domain.Events.Types.Zw;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;
using Application.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = Application.Core.Tcl.Domain.Actions.Action;

namespace Application.Core.Tcl
{
	/// <inheritdoc />
	public class TclService : ITclService
	{
		/// <inheritdoc />
		public IEnumerable<MultiData> Convert(WriteSmartHomeConfigurationInputModel inputModel)
		{
			// Ids start at 1 and one counter runs across both loops, so two rules and one scene
			// get sectors 1, 2 and 3.
			byte currentSectorId = 1;

			// As an iterator the method does no work until it is enumerated, and each new
			// enumeration builds every image again.
			foreach (var rule in inputModel.Configuration.Rules)
			{
				var tcl = GetTcl(currentSectorId, rule);
				var configurationToJson = new SmartHomeConfiguration
				{
					Version = SmartHomeConfiguration.CurrentVersion,
					Rules = new List<IRule>{ rule }
				};

				yield return CreateMultiData(currentSectorId, rule.Name, rule.Events, inputModel.HashFunction, configurationToJson, tcl);

				currentSectorId++;
			}

			foreach (var scene in inputModel.Configuration.Scenes)
			{
				var tcl = GetTcl(currentSectorId, scene);
				// A scene has no events of its own, so its event table gets one Run event named
				// after the scene.
				var events = new List<Event>{new SceneEvent{Type = SceneEventType.Run, SceneName = scene.Name}};
				var configurationToJson = new SmartHomeConfiguration
				{
					Version = SmartHomeConfiguration.CurrentVersion,
					Scenes = new List<IScene>{ scene }
				};

				yield return CreateMultiData(currentSectorId, scene.Name, events, inputModel.HashFunction, configurationToJson, tcl);

				currentSectorId++;
			}
		}

		public MultiData ConvertTestConfiguration(WriteSmartHomeConfigurationInputModel inputModel)
		{
			// Only the first rule, or the first scene if there are no rules, is built, at sector
			// 0. Its JSON is the bare item with no configuration wrapper.
			byte currentSectorId = 0;

			foreach (var rule in inputModel.Configuration.Rules)
			{
				var tcl = GetTcl(currentSectorId, rule);

				return CreateMultiData(currentSectorId, rule.Name, rule.Events, inputModel.HashFunction, rule, tcl);
			}

			foreach (var scene in inputModel.Configuration.Scenes)
			{
				var tcl = GetTcl(currentSectorId, scene);
				var events = new List<Event> { new SceneEvent { Type = SceneEventType.Run, SceneName = scene.Name } };

				return CreateMultiData(currentSectorId, scene.Name, events, inputModel.HashFunction, scene, tcl);
			}

			return null;
		}

		private string GetTcl(byte sectorId, IRule rule)
		{
			return ((ITclBuilder)new TclBuilder(true, true))
					.ReactOnEvents(rule.Events, GetActions(sectorId, rule.Actions))
					.Build("No events");
		}

		private string GetTcl(byte sectorId, IScene scene)
		{
			return ((ITclBuilder)new TclBuilder(true, true))
				.AddScene(scene.Name, GetActions(sectorId, scene.Actions))
				.Build("No events");
		}

		/// <summary>
		/// Null actions are skipped, and each action goes to the first type test below that it
		/// matches. An action of any other type adds nothing to the script. The body ends with a
		/// sector-tagged text, for example "3 done" for sector 3.
		/// </summary>
		private string GetActions(byte sectorId, IEnumerable<Action> actions)
		{
			var actionsTclBuilder = new TclBuilder(false, true);

			foreach (var action in actions)
			{
				if (action == null)
					continue;

				if (action is MultiswitchAction multiswitchAction)
				{
					AddMultiswitchActions(multiswitchAction, actionsTclBuilder);
				}
				else if (action is SwitchAction switchAction)
				{
					AddSwitchActions(switchAction, actionsTclBuilder);
				}
				else if (action is ThermostatAction thermostatAction)
				{
					AddThermostatActions(thermostatAction, actionsTclBuilder);
				}
			}

			return actionsTclBuilder.Build($"{sectorId} done");
		}

		private void AddMultiswitchActions(MultiswitchAction multiswitchAction, TclBuilder actionsTclBuilder)
		{
			if (multiswitchAction == null)
				return;

			// Anything but true turns the dimmer off.
			if (multiswitchAction.TurnOn == true)
			{
				actionsTclBuilder.TurnOnDimmer(multiswitchAction.Node, multiswitchAction.LevelPercent);
			}
			else
			{
				actionsTclBuilder.TurnOffDimmer(multiswitchAction.Node);
			}
		}

		private void AddThermostatActions(ThermostatAction thermostatAction, TclBuilder actionsTclBuilder)
		{
			if (thermostatAction == null)
				return;

			// A missing temperature is sent as 0.
			actionsTclBuilder.SetThermostat(thermostatAction.Node, thermostatAction.Temperature ?? default(int));
		}

		private void AddSwitchActions(SwitchAction action, TclBuilder actionsTclBuilder)
		{
			if (action == null)
				return;

			if (action.TurnOn == true)
			{
				actionsTclBuilder.TurnOnWallplug(action.Node);
			}
			else
			{
				actionsTclBuilder.TurnOffWallplug(action.Node);
			}
		}

		private MultiData CreateMultiData(byte id, string name, ICollection<Event> events, Func<byte[], int, int, uint> hashFunction, object objectToSerialize, string tcl)
		{
			var applicationData = JsonConvert.SerializeObject(objectToSerialize, Formatting.Indented, new JsonSerializerSettings
			{
				TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
				Converters = new List<JsonConverter>
				{
					new StringEnumConverter()
				}
			});

			// A null Name or Detail is stored as 0 instead of a hash, and Source is hashed from
			// its enum name. Null events give an empty table.
			var eventsMultiData = events != null
				? events.Select(e => new MultiDataEvent
				{
					Detail = (uint)(e.Detail == null ? 0 : hashFunction.Invoke(Converters.ToBytes(e.Detail), 0, -1)),
					Source = hashFunction.Invoke(Converters.ToBytes(e.Source.ToString()), 0, -1),
					Name = (uint)(e.Name == null ? 0 : hashFunction.Invoke(Converters.ToBytes(e.Name), 0, -1)),
				}).ToList()
				: new List<MultiDataEvent>();

			// PartsCount is 3 for the three descriptors set below: options, TCL text and JSON, in
			// that order. EventTableOffset 52 is the fixed part of the options, so the event table
			// starts right after it.
			var multiData = new MultiData
			{
				Header = new MultiDataHeader(true)
				{
					Stage = MultiDataHeader.StageMark.Valid,
					SectorIndex = id,
					PartDescSize = MultiDataPartDesc.Size,
					Reserved = 0xff,
					PartsCount = 3
				},
				Options = new MultiDataRulesOptions{
					RuleNumber = id,
					NextOptionsPart = 0,
					Activity = 1,
					Ownership = 0xff,
					RightsToView = 0xffffffff,
					RightsToModify = 0xffffffff,
					RightsToExec = 0xffffffff,
					Label = name,
					EventTableElementSize = MultiDataEvent.Size,
					EventTableElementsCount = (byte)eventsMultiData.Count,
					Reserved = 0x00,
					EventTableOffset = (byte)52,
					Events = eventsMultiData
				},
				Tcl = tcl,
				ApplicationData = applicationData
			};

			// Offsets are first counted from the start of the options, and each part begins where
			// the previous one ends. Lengths are byte counts from the same Converters.ToBytes that
			// Serialize writes with.
			multiData.Header.PartsDesc = new List<MultiDataPartDesc>
			{
				new MultiDataPartDesc
				{
					FlashOffset = 0,
					Length = (ushort)multiData.Options.Size
				},
				new MultiDataPartDesc
				{
					FlashOffset = (ushort)multiData.Options.Size,
					Length = (ushort)Converters.ToBytes(multiData.Tcl).Length
				},
				new MultiDataPartDesc
				{
					FlashOffset = (ushort)(multiData.Options.Size + Converters.ToBytes(multiData.Tcl).Length),
					Length = (ushort)Converters.ToBytes(multiData.ApplicationData).Length
				}
			};

			// Header.Size depends on PartsDesc, so this shift to sector-relative offsets must come
			// after the list is set. With three parts the header is 12 + 3 × 4 = 24 bytes. With
			// one event the options are 52 + 12 = 64 bytes, so they start at 24 and the TCL text
			// starts at 88.
			foreach (var partDesc in multiData.Header.PartsDesc)
				partDesc.FlashOffset += multiData.Header.Size;

			return multiData;
		}


		/// <summary>
		/// Builds a DebugSector image whose script is built from "[ev_src]-[ev_name]-[ev_detail]".
		/// A new Rule has an empty event list, so its event table is empty.
		/// </summary>
		private MultiData AddDebugLastSector(byte sectorId, Func<byte[], int, int, uint> hashFunction)
		{
			var tcl = ((ITclBuilder)new TclBuilder(true, true))
												.Build("[ev_src]-[ev_name]-[ev_detail]");
			var rule = new Rule
			{
				Name = "DebugSector"
			};

			var configurationToJson = new SmartHomeConfiguration
			{
				Version = SmartHomeConfiguration.DebugVersion,
				Rules = new List<IRule> { rule }
			};

			return CreateMultiData(sectorId, rule.Name, rule.Events, hashFunction, configurationToJson, tcl);
		}
	}
}
