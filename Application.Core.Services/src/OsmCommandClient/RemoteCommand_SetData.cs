/*
 * Raw send-any request that writes the bytes from start up to end to that device range. The last
 * chunk also sets bit 0x04 in the data type mask.
 */
using System;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class RemoteCommand_SetData: OsmSendAnyCommandRaw
    {
        public RemoteCommand_SetData() {}

        public RemoteCommand_SetData(OsmCommandParams baseParams, Byte[] bytes, int start, int end, bool last, Byte dataTypeMask)
            :base(baseParams)
        {
			if (last)
				dataTypeMask |= 0x04;

			// Passes the mask, the address range, and the slice of bytes beginning at start with
			// length end minus start.
			DeviceCommand = PrepareHexQuery(dataTypeMask, start, end, bytes, start, end - start);
        }
    }
}
