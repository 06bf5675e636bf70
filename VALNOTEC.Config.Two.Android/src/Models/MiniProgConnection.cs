/*
 * Describes a MiniProg connection that reaches its device over Bluetooth. The constructor fixes
 * the type and builds a display group from that type's description.
 */
using Application.Core.Domain.Connection;
using Application.Core.Models;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Android.Models
{
    public class MiniProgConnection : ConnectionBase
    {
        public BluetoothDeviceBaseInfo BluetoothDeviceInfo { get; set; }

        public MiniProgConnection()
        {
            Type = ConnectionType.MiniProg;
            Group = new ModelGroup() { GroupId = (long)Type, GroupTitle = Type.EnumDescriptionToString() };
        }

        /// <summary>
        /// The copy shares the same BluetoothDeviceBaseInfo object, so a name or address changed
        /// through one connection shows in the other. The copy's Group is rebuilt by the
        /// constructor rather than copied.
        /// </summary>
        public override object Clone()
        {
            return new MiniProgConnection
            {
                Name = Name.StringClone(),
                BluetoothDeviceInfo = BluetoothDeviceInfo,
                Id = Id,
                IsSelected = IsSelected
            };
        }
    }
}
