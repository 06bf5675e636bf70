/*
 * Frame variant whose serial number is all 32 bits of Fixed.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public class KeeloqFrameS868 : KeeloqFrameSBase
    {
        public override uint SerialNumber
        {
            get { return Fixed & 0xFFFFFFFF; }
        }
    }
}
