/*
 * Builds one OsmPacket per remote command, each holding a single message created from shared base
 * parameters. Every builder method first calls WithNextSq on baseParams, which raises the stored
 * sequence number by one and returns the same instance, so consecutive packets get consecutive Sq
 * values and the packet and its command receive that same parameter object. Only QueryDevices
 * works on a copy. DeviceSrc reads and writes the source value held in baseParams, so a change
 * affects packets built afterwards.
 */
using Application.Core.Utils;
using Application.Core.Domain.Device;


namespace Application.Core.Services.OsmCommandClient
{
    public class OsmRemoteCommandBuilder
    {
        //Constants for building Remote Commands
        public const string XMLStart = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><xml_al>";
        public const string XmlEnd = "</xml_al>";

        /// <summary>
        /// Single mutable parameter set shared by all packets this builder creates; its Sq starts
        /// at the constructor's sq argument.
        /// </summary>
        private OsmCommandParams baseParams;

        public OsmRemoteCommandBuilder(string analyzerName, string serialNumber, Domain.Connection.OsmDeviceType deviceType, int sq = 0)
        {

            // With the default sq of 0 the first packet built carries Sq 1, because each method
            // increments before building.
            this.baseParams = new OsmCommandParams(analyzerName, serialNumber, deviceType, sq);
        }

        #region Properties
        public string DeviceSrc
        {
            get
            {
                return this.baseParams.DeviceSrc;
            }
            set
            {
                // Goes through SetDeviceSrc because DeviceSrc has a private setter on
                // OsmCommandParams.
                this.baseParams.SetDeviceSrc(value);
            }
        }
        #endregion


        public OsmPacket GetConnectorsState()
        {
            // WithNextSq runs while the packet is constructed, before the command is created, so
            // the command built from baseParams on the next line sees the already incremented Sq.
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_GetConnectorsState(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket QueryDevices()
        {
            return QueryDevices(false);
        }

        public OsmPacket QueryDevices(bool resetSerial)
        {
            // Increments baseParams first, then clones it, so the copy carries the new Sq and
            // setting SerialNumber to "0" alters only the copy. Example: Sq 5 becomes 6 in both,
            // while baseParams keeps its serial number.
            var p0 = baseParams.WithNextSq().Clone();

            if (resetSerial) p0.SerialNumber = "0";

            var p = new OsmPacket(p0);
            var cmd = new RemoteCommand_QueryDevices(p0);
            p.Add(cmd);
            return p;
        }

        public OsmPacket InitAuth()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // Starts the chap-md5 exchange; Auth below sends the computed challenge response as a
            // separate packet with its own Sq.
            var cmd = new RemoteCommand_InitAuth(baseParams);
            p.Add(cmd);
            return p;
        }
        public OsmPacket Auth(byte[] challengeResponse)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // RemoteCommand_Auth turns the response bytes into a 0x-prefixed hex string.
            var cmd = new RemoteCommand_Auth(baseParams, challengeResponse);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetAttribute(DeviceAttribute attribute)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // RemoteCommand_GetAttribute encodes the attribute by its numeric enum value, not by
            // name.
            var cmd = new RemoteCommand_GetAttribute(baseParams, attribute);
            p.Add(cmd);
            return p;
        }

        public OsmPacket EditDevice(string ac, string key, string smsKey)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // The three strings are handed to the message unchanged; nothing is validated here.
            var cmd = new RemoteCommand_EditDevice(baseParams, ac, key, smsKey);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetDataConfiguration(int start, int end)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // Reads the range start..end using the CHFLASH_GET_CONFIG mask; no payload bytes are
            // attached.
            var cmd = new RemoteCommand_GetData(baseParams, start, end);
            p.Add(cmd);
            return p;
        }

        public OsmPacket SetDataConfiguration(byte[] bytes, int start, int end, bool last)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // Value 1 equals OsmSendAnyCommandRaw.CHFLASH_CONFIG_FRAME and marks the payload as
            // configuration data; the last flag is passed on unchanged to RemoteCommand_SetData.
            const byte CHFLASH_CONFIG_FRAME = 1;
            byte byteDtaTypeMask = CHFLASH_CONFIG_FRAME;
            var cmd = new RemoteCommand_SetData(baseParams, bytes, start, end, last, byteDtaTypeMask);
            p.Add(cmd);
            return p;
        }

        public OsmPacket UnlockaFirmwareUpdate(string code)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_UnlockFirmwareUpdate(baseParams, code);
            p.Add(cmd);
            return p;
        }

        public OsmPacket SetDataFirmware(byte[] bytes, int start, int end, bool last)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // Same as SetDataConfiguration except for mask 2, equal to CHFLASH_FIRMWARE_FRAME,
            // marking the bytes as firmware.
            const byte CHFLASH_FIRMWARE_FRAME = 2;
            byte byteDtaTypeMask = CHFLASH_FIRMWARE_FRAME;
            var cmd = new RemoteCommand_SetData(baseParams, bytes, start, end, last, byteDtaTypeMask);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetHistoryData(int start, int end)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // History and users reads both use the CHFLASH_READ_EFLASH mask; for the same range
            // they build the same DeviceCommand and differ only in the message class.
            var cmd = new RemoteCommand_GetHistoryData(baseParams, start, end);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetUsersData(int start, int end)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_GetUsersData(baseParams, start, end);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetDeviceRecvBufferSize()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // RemoteCommand_GetDeviceRecvBufferSize.GetResponse turns the reply into an int, 0
            // when the size is absent or unparsable.
            var cmd = new RemoteCommand_GetDeviceRecvBufferSize(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket ResetDevice()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_ResetDevice(baseParams);
            p.Add(cmd);
            return p;
        }
        public OsmPacket CpGetDetectors(bool secondPart = false)
        {
            // secondPart switches the device command from CPGETDETECTORS to CPGETDETECTORS2.
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpGetDetectors(baseParams, secondPart);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpDelDetectorsAll()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // StepSendWirelessDetectors sends this before adding every detector again.
            var cmd = new RemoteCommand_CpDelDetectorsAll(baseParams);
            p.Add(cmd);
            return p;
        }
        public OsmPacket CpAddDetector(string info)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // info is appended after "CPADDDETECTOR="; StepSendWirelessDetectors passes
            // "id:serial" and checks the echoed reply with RemoteCommand_CpAddWireless.ResponseOk.
            var cmd = new RemoteCommand_CpAddDetector(baseParams, info);
            p.Add(cmd);
            return p;
        }
        public OsmPacket CpGetKeyfobs()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpGetKeyfobs(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpGetKeypads()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpGetKeypads(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpGetTags()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpGetTags(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpDelKeyfobsAll()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpDelKeyfobsAll(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpDelTagsAll()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpDelTagsAll(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpAddKeyfob(string info)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // Keyfob, tag and siren adds follow the detector form, a fixed prefix plus the
            // caller's info string, so their replies can be checked with the same ResponseOk.
            var cmd = new RemoteCommand_CpAddKeyfob(baseParams, info);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpAddTag(string info)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpAddTag(baseParams, info);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpDelSirensAll()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpDelSirensAll(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket CpAddSiren(string info)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_CpAddSiren(baseParams, info);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetUsers(string pin)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // A null or empty pin yields the bare CPGETUSERS= command.
            var cmd = new RemoteCommand_GetUsers(baseParams, pin);
            p.Add(cmd);
            return p;
        }

        public OsmPacket GetHWModules()
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            // RemoteCommand_GetHWModules.GetResponse parses the reply into a DeviceModules list.
            var cmd = new RemoteCommand_GetHWModules(baseParams);
            p.Add(cmd);
            return p;
        }

        public OsmPacket RemoteSnap(string snapCmd)
        {
            var p = new OsmPacket(baseParams.WithNextSq());
            var cmd = new RemoteCommand_Snap(baseParams, snapCmd);
            p.Add(cmd);
            return p;
        }

    }
}
