/*
 * Bundles the callbacks and cancellation token that a command client calls during its work, so a
 * caller can pick which events to handle. The default constructor fills most slots with delegates
 * that do nothing, so those can be called without null checks. The copy constructor copies every
 * slot by reference, so both objects share the same delegate instances and token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.Device;
using Application.Core.Domain.History;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Models;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class OsmClientActions
    {
        public Action Alive { get; set; }
        public Action<UniversalValue> UpdateStep { get; set; }
        public Action<IDevice> UpdateDeviceSteps { get; set; }
        public Action<int> ChangeProgressValue { get; set; }
        public Func<DeviceAttributesSet, IDevice> OnDeviceAttributes { get; set; }
        public Func<Exception, OsmDataModel> OnGetOsmData { get; set; }
        public Func<String> OnGetOsmPassword { get; set; }
        public Func<String> OnGetFirmwareUpdateCode { get; set; }
        public Action<byte[], bool> OnConfigRead { get; set; }
        public Func<uint, uint> GetEfifoSyslogPageSize { get; set; }
        public Action<string> OnGetDetectorsAndSirens { get; set; }
        public Action<DevicesSet> OnGetDevices { get; set; }
        public Action<string> OnGetKeyfobs { get; set; }
        public Action<string> OnGetKeypads { get; set; }
        public Action<string> OnGetTags { get; set; }
        public Action<byte[]> OnGetUsers { get; set; }
        public Action<DeviceModules> OnGetHWModules { get; set; }
        public Func<HistoryLogicalSector, bool> OnHistorySectorReceived { get; set; }
        public Action<HistoryInfo> OnHistoryInfoReceived { get; set; }
        public CancellationToken CancelToken { get; set; }
        public Action<ICollection<SectionValue>> OnGetSmartDevice { get; set; }
        public Action<bool, Exception> Finished { get; set; }

        public Action<bool> IsWritingConfiguration { get; set; }

        /// <summary>
        /// Every slot gets a do-nothing delegate or a neutral return value except OnGetOsmData,
        /// OnGetOsmPassword and OnGetFirmwareUpdateCode. Those three stay null, and calling them
        /// before they are set throws NullReferenceException.
        /// </summary>
        public OsmClientActions()
        {
            Alive = () => { };
            UpdateStep = (UniversalValue step) => { };
            UpdateDeviceSteps = (IDevice device) => { };
            ChangeProgressValue = (int value) => { };
            // With no handler set, the caller gets a null IDevice back and must cope with it.
            OnDeviceAttributes = (DeviceAttributesSet deviceAttributes) => { return null; };
            OnConfigRead = (byte[] config, bool cancelled) => { };
            // A page size of 0 is the fallback for any version number until a real lookup is
            // assigned.
            GetEfifoSyslogPageSize = (uint version) => { return 0; };

            OnGetHWModules = (DeviceModules modules) => { };
            OnGetDetectorsAndSirens = (string info) => { };
            OnGetDevices = (DevicesSet info) => { };
            OnGetKeyfobs = (string info) => { };
            OnGetKeypads = (string info) => { };
            OnGetTags = (string info) => { };
            OnGetUsers = (byte[] mvTableData) => { };
            OnHistoryInfoReceived = (HistoryInfo info) => { };
            // Returns false for every sector unless replaced, so no sector counts as handled by
            // default.
            OnHistorySectorReceived = (HistoryLogicalSector historyLogicalSector) => { return false; };
            Finished = (bool cancelled, Exception ex ) => { };
            OnGetSmartDevice = (ICollection<SectionValue> sections) => { };
            // The default token can never be cancelled, so work runs to the end unless a real
            // token is supplied.
            CancelToken = default(CancellationToken);
            IsWritingConfiguration = (bool e) => {  };
        }

        /// <summary>
        /// Makes a shallow copy: each property points at the same delegate as in the source object,
        /// including any of the three slots left null. A null argument throws
        /// NullReferenceException on the first property read.
        /// </summary>
        public OsmClientActions(OsmClientActions actions)
        {
            Alive = actions.Alive;
            UpdateStep = actions.UpdateStep;
            UpdateDeviceSteps = actions.UpdateDeviceSteps;
            ChangeProgressValue = actions.ChangeProgressValue;
            OnDeviceAttributes = actions.OnDeviceAttributes;
            OnGetOsmData = actions.OnGetOsmData;
            OnGetOsmPassword = actions.OnGetOsmPassword;
            OnGetFirmwareUpdateCode = actions.OnGetFirmwareUpdateCode;
            GetEfifoSyslogPageSize = actions.GetEfifoSyslogPageSize;
            OnConfigRead = actions.OnConfigRead;
            OnGetHWModules = actions.OnGetHWModules;
            OnGetDetectorsAndSirens = actions.OnGetDetectorsAndSirens;
            OnGetDevices = actions.OnGetDevices;
            OnGetKeyfobs = actions.OnGetKeyfobs;
            OnGetKeypads = actions.OnGetKeypads;
            OnGetTags = actions.OnGetTags;
            OnGetUsers = actions.OnGetUsers;
            OnHistoryInfoReceived = actions.OnHistoryInfoReceived;
            OnHistorySectorReceived = actions.OnHistorySectorReceived;
            OnGetSmartDevice = actions.OnGetSmartDevice;
            Finished = actions.Finished;
            // CancellationToken is a struct, so the copy still observes the same
            // CancellationTokenSource as the original.
            CancelToken = actions.CancelToken;
            IsWritingConfiguration = actions.IsWritingConfiguration;
        }
    }
}
