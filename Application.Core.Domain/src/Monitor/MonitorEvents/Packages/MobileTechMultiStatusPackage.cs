/*
 * Reads a mobile technology package and maps the number built from its data bytes to a
 * MobileTechType.
 */
using System.IO;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class MobileTechMultiStatusPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type
        {
            get { return MultiStatusPackageType.MobileTech; }
        }

        public MobileTechType Value { get; private set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // Values 1, 2 and 3 select 2G, 3G and LTE. Zero and every other value, such as 4, fall
            // to SIGNAL_NONE, so the raw code is not kept.
            var result = Functions.BytesToValue(Data);
            switch (result)
            {
                case 1:
                    Value = MobileTechType.SIGNAL_2G;
                    break;
                case 2:
                    Value = MobileTechType.SIGNAL_3G;
                    break;
                case 3:
                    Value = MobileTechType.SIGNAL_LTE;
                    break;
                default:
                    Value = MobileTechType.SIGNAL_NONE;
                    break;
            }
        }

        public override string ToString()
        {
            // Prints the name of the mapped enum member, not the raw number.
            return string.Format("{0} {1}", Type, Value);
        }
    }
}
