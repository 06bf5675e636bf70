/*
 * Builds the queryDevices request and checks its deviceEntry reply. GetResponse returns null
 * unless the reply's type matches (with cp and gd treated alike) and its serial matches. For a
 * matching reply it normalizes the access code and requires that Src names a tcp or udp connector.
 * Outside firmware mode the code must equal the pin, and on success it returns the HTML-escaped
 * Src.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Application.Core.Domain;
using Application.Core.Domain.Connection;
using Application.Core.Exceptions;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class RemoteCommand_QueryDevices : OsmMessage
    {
        /// <summary>
        /// XmlSerializer needs the parameterless constructor.
        /// </summary>
        public RemoteCommand_QueryDevices() { }

        public RemoteCommand_QueryDevices(OsmCommandParams commandParams)
            : base(commandParams)
        {
            Command = "queryDevices";
            // A null Src is left out of the serialized XML.
            Src = null;
        }

        public static string GetResponse(OsmMessage response, OsmDeviceConnection gprs, string strPin, OsmClientWorkingMode workingMode, List<OsmConnector> connectors)
        {
            String strSRC = null;
            if (response.Command == "deviceEntry" && CompareType(response.Type, gprs.DeviceType.GetOsmDeviceType()) && response.Sn.Equals(gprs.SerialNumber))
            {
                String strAC = response.Ac;
                if (strAC != null)
                {
					// A blank code becomes "0000" for KCS or "1111" otherwise when the pin is
					// non-empty; if the pin is null or empty, the pin itself is used. Example: a
					// KCS device with a blank code and pin "1234" gets "0000", which does not
					// equal the pin, so the code exception is thrown.
					if (gprs.DeviceType == OsmDeviceType.KCS)
						strAC = (strAC.Trim().Equals("") ? ((strPin != null && strPin.Length > 0) ? "0000" : strPin) : strAC.Trim());
					else
						strAC = (strAC.Trim().Equals("") ? ((strPin != null && strPin.Length > 0) ? "1111" : strPin) : strAC.Trim());
                }
                if (response.Src != null && IsGprsConnectionWithDevice(response.Src, connectors))
                {
                    // Firmware mode skips the code check; any other mode needs an exact,
                    // case-sensitive match with the pin.
                    if ((workingMode != OsmClientWorkingMode.Firmware) && ((strAC == null) || (!strAC.Equals(strPin))))
                    {
                        throw new OsmConnectionDataException("Device cannot connect to OSM (CODE)", new WrongCodeException());
                    }
                    else
                    {
                        strSRC = response.Src.HtmlEscape();
                    }
                }
                else
                {
                    // A missing Src, or one with no tcp or udp connector, is reported as a serial
                    // failure.
                    throw new OsmConnectionDataException("Device cannot connect to OSM (SERIAL)", new ConnectionException());
                }
            }
            return strSRC;
        }

        public static bool IsGprsConnectionWithDevice(string strSRC, List<OsmConnector> connectors)
        {
            return connectors.Any(con => con.IsGprsConnectionWithDevice(strSRC));
        }
    }
}
