/*
 * Decodes the raw product-id, product-version and soft-module words reported by a device into
 * family, counts and feature bits. It also carries each model's memory size, receive buffer size,
 * built-in modules and a Matches predicate. Models build an instance with only the predicate and
 * sizes, and the decoding properties are read on an instance filled through SetHardware.
 */
using System;

namespace Application.Core.Domain.Device
{
    public class DeviceHardware
    {
        private uint _prodId;
        private uint _prodVer;
        private uint _softModules;
        private uint _flash;

        /// <summary>
        /// Family is the 6 bits at 20–25 of the product id, and Model is the 6 bits at 26–31.
        /// </summary>
        public ushort Family => (ushort) ((_prodId >> 20) & 0x3F);
        public ushort Model => (ushort) ((_prodId >> 26) & 0x3F);
        public ushort Modules => (ushort) (_prodId & 0xFFFFFF);
        /// <summary>
        /// Product-version layout: modem nibble in bits 24–27, partitions 16–23, outputs 8–15,
        /// inputs 0–7. For example, 0x00020205 reads as modem 0, 2 partitions, 2 outputs and 5
        /// inputs.
        /// </summary>
        public DeviceModem Modem => (DeviceModem) ((_prodVer >> 24) & 0xF);
        public byte Partitions => (byte) ((_prodVer >> 16) & 0xFF);
        public byte Outputs => (byte) ((_prodVer >> 8) & 0xFF);
        public byte Inputs => (byte) (_prodVer & 0xFF);
        /// <summary>
        /// The Has* flags below test bits 1, 4, 0 and 10 of Modules.
        /// </summary>
        public bool HasDTMF => (Modules & 0x02) != 0;
        public bool HasDialer => (Modules & 0x10) != 0;
        public bool HasRS232 => (Modules & 0x01) != 0;
        public bool HasISM => (Modules & 0x400) != 0;
        /// <summary>
        /// These flags test single bits of the soft-module word, for example 0x8000 for the
        /// platform-C module and 0x1000 for GPS disabled.
        /// </summary>
        public bool ServerDisabled => (_softModules & 0x04) != 0;
        public bool DialerDisabled => (_softModules & 0x08) != 0;
        public bool DownloadingEnabled => (_softModules & 0x200) != 0;
        public bool FingerPrintDisabled => (_softModules & 0x2000) != 0;
        public bool RFIDEnabled => (_softModules & 0x4000) != 0;
        public bool HasPlatformCBasedModule => (_softModules & 0x8000) != 0;
        public bool GpsDisabled => (_softModules & 0x1000) != 0;
        public bool HasLowCurrentModule => (_softModules & 0x20000) != 0;

        public uint RecvBufferSize = 0x100;
        /// <summary>
        /// This public field is separate from the _flash value stored by SetHardware.
        /// </summary>
        public uint Flash;
        public uint MemorySize;
        public DeviceModule[] BuiltInModules = new DeviceModule[0];
        /// <summary>
        /// The default predicate returns false, so an instance without a model-supplied predicate
        /// matches no hardware.
        /// </summary>
        public Func<DeviceHardware, bool> Matches = hw => false;

        /// <summary>
        /// Leaves all raw words at zero, so every flag reads false and every count reads 0 until
        /// SetHardware is called.
        /// </summary>
        public DeviceHardware()
        {
        }

        public DeviceHardware(uint prodId, uint prodVer, uint softModules, uint flash)
        {
            SetHardware(prodId, prodVer, softModules, flash);
        }

        /// <summary>
        /// Replaces all four raw words; the derived properties are recomputed from them on every
        /// read.
        /// </summary>
        public void SetHardware(uint prodId, uint prodVer, uint softModules, uint flash)
        {
            _prodId = prodId;
            _prodVer = prodVer;
            _softModules = softModules;
            _flash = flash;
        }
    }
}
