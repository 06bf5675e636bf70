/*
 * Parses a multi-status frame into a list of typed status packages. The constructor stores the
 * four device limits and the device. Deserialize then reads a package count and, for each package,
 * a type byte that GetPackage turns into a package object, which reads its own body from the same
 * reader. Packages built with this event copy its limits when they are created, so the limits have
 * to be set before Deserialize runs, and the constructor does that. The event is kept out of the
 * log and out of files, and its name carries a one-byte zero value instead of package content.
 */
using System.Collections.Generic;
using System.IO;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Domain.Device;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class MultiStatusMonitorEvent : MonitorEventBase
    {
        /// <summary>
        /// Passed to the partition-status package and read for its Properties.Support when a
        /// zone-status package is built; a null device makes any zone-status package fail with a
        /// NullReferenceException.
        /// </summary>
        private IDevice _device;
        public ICollection<MultiStatusPackage> Packages { get; set; }
        /// <summary>
        /// The alarm, lock and malfunction packages size their flag arrays from MaxInputs, and the
        /// output alarms package sizes its array from MaxOutputs.
        /// </summary>
        public int MaxInputs { get; private set; }
        public int MaxOutputs { get; private set; }
        public int MaxWiredOutputs { get; private set; }
        public int MaxPartitions { get; private set; }

        public MultiStatusMonitorEvent(EventFrame eventFrame, int inputs, int outputs, int maxWiredOutputs, int partitions, IDevice device)
            : base(eventFrame)
        {
            // Multi-status frames are neither shown in the log nor saved to file, unlike the
            // report, state and SMS events.
            ShowOnLog = false;
            SaveToFile = false;
            MaxInputs = inputs;
            MaxOutputs = outputs;
            MaxWiredOutputs = maxWiredOutputs;
            MaxPartitions = partitions;
            _device = device;
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Replaced on every call, so deserializing again drops any earlier packages.
            Packages = new List<MultiStatusPackage>();
            // The count is a single byte, so there are at most 255 packages; a count of zero
            // leaves the list empty.
            byte packagesCount = reader.ReadByte();

            for (int i = 0; i < packagesCount; i++)
            {
                var type = (MultiStatusPackageType)reader.ReadByte();
                // i counts every package read before this one, whatever its type, and a
                // zone-status package receives it as its position in the frame.
                var package = GetPackage(reader, type, i);
                if (package != null)
                {
                    package.Deserialize(reader);
                    Packages.Add(package);
                }
            }
        }

        private MultiStatusPackage GetPackage(BinaryReader reader, MultiStatusPackageType type, int packageIndex)
        {
            MultiStatusPackage package = null;

            switch (type)
            {
                case MultiStatusPackageType.Alarms:
                    package = new AlarmsMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.Lock:
                    package = new LockMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.Tamper:
                    package = new TamperMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.OutputsAlarms:
                    package = new OutputAlarmsMultiStatusPackage(this);
                    break;
                // The voltage, mobile, server connection and failure packages are built without
                // this event, so their copied limits stay at zero.
                case MultiStatusPackageType.BatteryVoltage:
                    package = new BatteryVoltageMultiStatusPackage();
                    break;
                case MultiStatusPackageType.ACVoltage:
                    package = new ACVoltageMultiStatusPackage();
                    break;
                case MultiStatusPackageType.MobileTech:
                    package = new MobileTechMultiStatusPackage();
                    break;
                case MultiStatusPackageType.ServerConn:
                    package = new ServerConnectionMultiStatusPackage();
                    break;
                case MultiStatusPackageType.PartitionStatus:
                    package = new PartitionStatusMultiStatusPackage(this, _device);
                    break;
                case MultiStatusPackageType.Service:
                    package = new ServiceMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.Malfunction:
                    package = new MalfunctionMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.ZoneStatus:
                    package = new ZoneStatusMultiStatusPackage(this, _device.Properties.Support, packageIndex);
                    break;
                case MultiStatusPackageType.UsedPartitions:
                    package = new UsedPartitionsMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.UsedOutputs:
                    package = new UsedOutputsMultiStatusPackage(this);
                    break;
                case MultiStatusPackageType.Failures:
                    package = new FailuresMultiStatusPackage();
                    break;
                case MultiStatusPackageType.PSTNVoltage:
                case MultiStatusPackageType.PSTNThreshold:
                    package = new UnknownPackage(type);
                    break;
                case MultiStatusPackageType.Unknown:
                default:
                    package = new UnknownPackage(type);
                    break;
            }

            return package;
        }

        public override EventNameParams GetNameParams()
        {
            // A one-byte array is used as the mixed value, so multi-status names carry no package
            // content.
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.MultiStatus, 0, 0, new MixedValue(new byte[1], true));
        }

        public override string ToDebugString()
        {
            // Packages is null until Deserialize has run, and string.Join then throws
            // ArgumentNullException; otherwise each package's ToString is printed on its own
            // tab-indented line.
            var packages = "\n\t" + string.Join("\n\t", Packages) + "\n";
            return "MultiStatus Packages: {" + packages + "}";
        }
    }
}
