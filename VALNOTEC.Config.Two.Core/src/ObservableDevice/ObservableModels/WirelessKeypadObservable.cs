/*
 * A wireless keypad input whose single used partition is read from the inherited partition flags,
 * reporting 255 when no flag is set; Clone goes through InputFactory.GetWirelessKeypad.
 */
using System.Linq;
using Application.Core.Domain.Inputs;
using Application.Core.Factories;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class WirelessKeypadObservable : WirelessInputObservable, IWirelessKeypad
    {
        public static short UnassignedPartition = 255;
        
        /// <summary>
        /// Returns the key of the first true flag in dictionary enumeration order. For example,
        /// flags {1: false, 3: true} give 3, and all-false or empty flags give 255.
        /// </summary>
        public short UsedPartition => !Partitions.Any(kv => kv.Value) ? UnassignedPartition : Partitions.First(kv => kv.Value).Key;

        public WirelessKeypadObservable() { }
        
        public WirelessKeypadObservable(WirelessInput input)
            : base(input) { }

        public override object Clone() => InputFactory.GetWirelessKeypad(this);
    }
}
