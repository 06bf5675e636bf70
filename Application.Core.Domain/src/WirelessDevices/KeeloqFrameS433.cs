/*
 * Frame variant whose serial number is the low 28 bits of Fixed.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public class KeeloqFrameS433 : KeeloqFrameSBase
    {
        public override uint SerialNumber
        {
            get { return Fixed & 0xFFFFFFF; }
        }
    }
}
