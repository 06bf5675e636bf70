/*
 * Defines the XML-serialisable messages for each remote command. Most derive from
 * OsmSendAnyCommand, whose Command is sendAnyCommand and whose DeviceCommand carries a text
 * instruction; OsmSendAnyCommandRaw instead sends a hex string built by PrepareHexQuery from a
 * type mask, a begin and end address and optional payload bytes. A few messages set Command
 * directly (auth, initAuth, editDevice, getConnectorsState, getDeviceRecvBufferSize). Static
 * helpers check replies: ResponseOk matches an add reply against the sent command, ListsEqual
 * compares a read-back list with what was added, and the GetResponse methods extract typed values
 * from a received OsmMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Utils;
using Application.Core.Domain.Device;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    public class OsmSendAnyCommand : OsmMessage
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, which is why this class and
        /// every message class below have one.
        /// </summary>
        public OsmSendAnyCommand() { }

        public OsmSendAnyCommand(OsmCommandParams commandParams) : base(commandParams)
        {
            Command = "sendAnyCommand";
        }
    }


    public class OsmSendAnyCommandRaw : OsmSendAnyCommand
    {
        /// <summary>
        /// The mask values are distinct single bits (1, 2, 4, 8, 0x10, 0x20); PrepareHexQuery
        /// hex-encodes the chosen one right after the literal "0x00".
        /// </summary>
        public const byte CHFLASH_CONFIG_FRAME = 0X01;
        public const byte CHFLASH_FIRMWARE_FRAME = 0x02;
        public const byte CHFLASH_END_FRAME = 0x04;
        public const byte CHFLASH_GET_CONFIG = 0x08;
        public const byte CHFLASH_READ_EFLASH = 0x10;
        public const byte CHFLASH_SNAP_CMD = 0x20;

        public OsmSendAnyCommandRaw() { }

        public OsmSendAnyCommandRaw(OsmCommandParams commandParams) : base(commandParams)
        {
            Command = "sendAnyCommandRaw";
        }

        public static string PrepareHexQuery(byte byteDtaTypeMask, int iBegin, int iEnd, byte[] data, int iStartDataIdx, int iLengthDataIdx)
        {
            return "0x00" + Converters.ToHexString(byteDtaTypeMask)
                + Converters.ToHexString(iBegin, 8)
                + Converters.ToHexString(iEnd, 8)
                + ConvertArrayBytesToHex(data, iStartDataIdx, iLengthDataIdx);
        }

        public static string PrepareHexQuery(byte byteDtaTypeMask, byte[] snapCmd)
        {
            return "0x00" + Converters.ToHexString(byteDtaTypeMask)
                + ConvertArrayBytesToHex(snapCmd, 0, snapCmd.Length);
        }

        public static string ConvertArrayBytesToHex(byte[] data, int iStartIdx, int iLength)
        {
            // Returns "" rather than throwing when data is null or empty or the range runs past
            // the end; e.g. length 4 with start 2 and length 3 gives 5 > 4, so nothing is encoded.
            string result = "";
            if (data != null && data.Length > 0 && (iStartIdx + iLength <= data.Length))
            {
                for (int i = iStartIdx; i < (iStartIdx + iLength); i++)
                {
                    result += Converters.ToHexString(data[i]);
                }
            }
            return result;
        }

    }


    [XmlRoot("packet")]
    public class RemoteCommand_Auth : OsmMessage
    {
        public RemoteCommand_Auth() { }
        public RemoteCommand_Auth(OsmCommandParams commandParams, byte[] challengeResponse) : base(commandParams)
        {
            Command = "auth";
            Protocol = "chap-md5";
            // Protocol is fixed to chap-md5 as in initAuth, and the response bytes are sent
            // hex-encoded with a "0x" prefix.
            ChallengeResponse = "0x" + Converters.ToHexString(challengeResponse, 0, -1);
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpAddDetector : RemoteCommand_CpAddWireless
    {
        public RemoteCommand_CpAddDetector() { }
        public RemoteCommand_CpAddDetector(OsmCommandParams commandParams, string detectorInfo)
            : base(commandParams)
        {
            // The '=' after CPADDDETECTOR is what ResponseOk locates to split the echoed command.
            DeviceCommand = "CPADDDETECTOR=" + detectorInfo;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpAddKeyfob : RemoteCommand_CpAddWireless
    {
        public RemoteCommand_CpAddKeyfob() { }

        public RemoteCommand_CpAddKeyfob(OsmCommandParams commandParams, string info)
            : base(commandParams)
        {
            DeviceCommand = "CPADDKEYFOB=" + info;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpAddSiren : RemoteCommand_CpAddWireless
    {
        public RemoteCommand_CpAddSiren() { }

        public RemoteCommand_CpAddSiren(OsmCommandParams commandParams, string info)
            : base(commandParams)
        {
            DeviceCommand = "CPADDSIREN=" + info;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpAddTag : RemoteCommand_CpAddWireless
    {
        public RemoteCommand_CpAddTag() { }
        public RemoteCommand_CpAddTag(OsmCommandParams commandParams, string detectorInfo)
            : base(commandParams)
        {
            DeviceCommand = "CPADDTAG=" + detectorInfo;
        }
    }


    /// <summary>
    /// Shared base for the add commands; it sets no DeviceCommand itself, each subclass does.
    /// </summary>
    [XmlRoot("packet")]
    abstract public class RemoteCommand_CpAddWireless : OsmSendAnyCommand
    {
        public RemoteCommand_CpAddWireless() { }
        public RemoteCommand_CpAddWireless(OsmCommandParams commandParams)
            : base(commandParams)
        { }

        /// <summary>
        /// Accepts a reply only if it is the sent DeviceCommand echoed back, then ':' and EOK.
        /// Example: sent "CPADDDETECTOR=3:ABC" (length 19), reply "CPADDDETECTOR=3:ABC:EOK": the
        /// last ':' is at 19, equal to the command length, '=' is at 13, the prefix and the
        /// 5-character value match, and the text after index 20 is "EOK", so the result is true.
        /// </summary>
        public static bool ResponseOk(OsmMessage sentMsg, OsmMessage receivedMsg)
        {
            bool ok = false;

            //Check received answer is a response to the command
            string command = sentMsg.DeviceCommand;
            string result = receivedMsg.SendAnyCommandResult;
            // A reply no longer than the command cannot hold the echo plus a status, so it fails
            // at once.
            if (command.Length < result.Length)
            {
                //Extract result values
                int p2 = result.LastIndexOf(':');
                // LastIndexOf skips colons inside the value, such as the id:serial sent by
                // StepSendWirelessDetectors, so p2 lands on the separator before the status.
                int p1 = command.IndexOf('=');
                if ((p2 > 0) && (p2 == (command.Length))
                    && (p1 < p2)
                    && (command.Substring(0, p1) == result.Substring(0, p1))
                    && (command.Substring(p1 + 1, p2 - p1 - 1) == result.Substring(p1 + 1, p2 - p1 - 1))
                    )
                {
                    // Any status text other than exactly EOK leaves ok false.
                    ok = (result.Substring(p2 + 1) == "EOK");
                }
            }
            return ok;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpDelDetectorsAll : OsmSendAnyCommand
    {
        public RemoteCommand_CpDelDetectorsAll() { }

        public RemoteCommand_CpDelDetectorsAll(OsmCommandParams commandParams) : base(commandParams)
        {
            // The delete-all commands take no caller data; each is a fixed string.
            DeviceCommand = "CPDELDETECTORS=ALL";
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpDelKeyfobsAll : OsmSendAnyCommand
    {
        public RemoteCommand_CpDelKeyfobsAll() { }

        public RemoteCommand_CpDelKeyfobsAll(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPDELKEYFOBS=ALL";
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpDelSirensAll : OsmSendAnyCommand
    {
        public RemoteCommand_CpDelSirensAll() { }

        public RemoteCommand_CpDelSirensAll(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPDELSIRENS=ALL";
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpDelTagsAll : OsmSendAnyCommand
    {
        public RemoteCommand_CpDelTagsAll() { }

        public RemoteCommand_CpDelTagsAll(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPDELTAG=ALL";
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpGetDetectors : RemoteCommand_CpGetItems
    {
        public RemoteCommand_CpGetDetectors() { }

        public RemoteCommand_CpGetDetectors(OsmCommandParams commandParams, bool secondPart = false) : base(commandParams)
        {
            if (!secondPart)
            {
                DeviceCommand = "CPGETDETECTORS";
            }
            else
            {
                DeviceCommand = "CPGETDETECTORS2";
            }
        }
    }

    /// <summary>
    /// Base for the list-reading commands; subclasses only choose the DeviceCommand, and the static
    /// helpers parse and compare the returned list.
    /// </summary>
    [XmlRoot("packet")]
    abstract public class RemoteCommand_CpGetItems : OsmSendAnyCommand
    {
        public RemoteCommand_CpGetItems() { }
        public RemoteCommand_CpGetItems(OsmCommandParams commandParams) : base(commandParams)
        {
        }


        /// <summary>
        /// Compares what was added with a device read-back reply, ignoring order but requiring a
        /// one-to-one match. Example: added [1:A, 2:B] and reply "CPGETDETECTORS:2:B,1:A;" give
        /// "2:B,1:A" from GetAnswer, two items each seen once, so true; a reply listing 1:A twice
        /// leaves 2:B at 0 and gives false.
        /// </summary>
        public static bool ListsEqual(List<string> devicesAdded, string devicesReadString)
        {
            bool isEqual = false;
            string devicesRead = GetAnswer(devicesReadString);
            // An empty extracted answer, including a reply with no ':' after its first character,
            // returns false.
            if (!string.IsNullOrEmpty(devicesRead))
            {
                int countAdded = devicesAdded.Count();
                int countRead = -1;
                List<string> itemsRead = null;
                // EEMPTY is counted as zero items, so it matches only an empty added list.
                if (devicesRead == "EEMPTY")
                {
                    countRead = 0;
                }
                else if (devicesRead.IndexOf(":") > 0)
                {
                    // Items are split only when the text has a ':' after its start, which each
                    // id:serial item has; any other answer keeps countRead at -1 and can never
                    // match.
                    itemsRead = devicesRead.Split(',').ToList();
                    countRead = itemsRead.Count();
                }

                //At least, quantity must be the same
                if (countAdded == countRead)
                {
                    if (countAdded == 0)
                    {
                        isEqual = true;
                    }
                    else
                    {
                        //Items can be in any order, so should be compared dictionary to dictionary
                        Dictionary<string, int> adddedToProcess = new Dictionary<string, int>();
                        foreach (var item in devicesAdded)
                        {
                            adddedToProcess.Add(item, 0);
                        }

                        isEqual = true;
                        foreach (string str in itemsRead)
                        {
                            if (adddedToProcess.ContainsKey(str))
                            {
                                adddedToProcess[str]++;
                            }
                            else
                            {
                                isEqual = false;
                                break;
                            }
                        }
                        
                        //When passed the first test (contains values), we should check that there're no repetitions in both lists, so all values correspond 1:1 (here we just check addeded list)
                        if (isEqual)
                        {
                            // Each added item must have been read exactly once; an entry left at 0
                            // means a missing item, and one above 1 a repeated one.
                            foreach (var item in adddedToProcess)
                            {
                                if (item.Value != 1)
                                {
                                    isEqual = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return isEqual;
        }

        /// <summary>
        /// Returns the text after the first ':' with trailing ';' removed, or "" when ':' is absent
        /// or first; e.g. "CPGETTAG:1:A,2:B;" gives "1:A,2:B".
        /// </summary>
        public static string GetAnswer(string wirelessDevicesAnswerCmd)
        {
            string list = "";
            int itemStart = wirelessDevicesAnswerCmd.IndexOf(":");
            if (itemStart > 0)
            {
                list = wirelessDevicesAnswerCmd.Substring(itemStart + 1).TrimEnd(';');
            }
            return list;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpGetKeyfobs : RemoteCommand_CpGetItems
    {
        public RemoteCommand_CpGetKeyfobs() { }

        public RemoteCommand_CpGetKeyfobs(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPGETKEYFOBS";
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_CpGetKeypads : RemoteCommand_CpGetItems
    {
        public RemoteCommand_CpGetKeypads() { }

        public RemoteCommand_CpGetKeypads(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPGETKEYPADS";
        }
    }

    [XmlRoot("packet")]
    public class RemoteCommand_CpGetSirens : RemoteCommand_CpGetItems
    {
        public RemoteCommand_CpGetSirens() { }

        public RemoteCommand_CpGetSirens(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPGETDETECTORS2";
        }
    }

    [XmlRoot("packet")]
    public class RemoteCommand_CpGetTags : RemoteCommand_CpGetItems
    {
        public RemoteCommand_CpGetTags() { }

        public RemoteCommand_CpGetTags(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "CPGETTAG";
        }
    }

    [XmlRoot("packet")]
    public class RemoteCommand_EditDevice : OsmMessage
    {
        public RemoteCommand_EditDevice() { }

        public RemoteCommand_EditDevice(OsmCommandParams commandParams, string ac0, string key0, string smsKey0) : base(commandParams)
        {
            // editDevice puts ac, key and smsKey into their own fields rather than into a
            // DeviceCommand string.
            Command = "editDevice";
            Ac = ac0;
            Key = key0;
            SMSkey = smsKey0;
        }
    }

    [XmlRoot("packet")]
    public class RemoteCommand_GetAttribute : OsmSendAnyCommand
    {
        public RemoteCommand_GetAttribute() { }

        public RemoteCommand_GetAttribute(OsmCommandParams commandParams, DeviceAttribute attr) : base(commandParams)
        {
            DeviceCommand = "GETATTRIBUTE=" + ((int)attr.Name).ToString();
        }

        /// <summary>
        /// Returns the reply text as received, with no parsing.
        /// </summary>
        public string GetResponse()
        {
            return SendAnyCommandResult;
        }
    }


    /// <summary>
    /// Serialised under a msg root, unlike the packet root on the other annotated classes here.
    /// </summary>
    [XmlRoot("msg")]
    public class RemoteCommand_GetConnectorsState : OsmMessage
    {
        public RemoteCommand_GetConnectorsState() { }

        public RemoteCommand_GetConnectorsState(OsmCommandParams commandParams) : base(commandParams)
        {
            Command = "getConnectorsState";
            Type = null;    //Disabling items that will be automatically added on constructor but that aren't needed
            Sn = null;      //and are unnecessary in the command XML
            Src = null;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetData : OsmSendAnyCommandRaw
    {
        public RemoteCommand_GetData() { }

        public RemoteCommand_GetData(OsmCommandParams commandParams, int start, int end) : base(commandParams)
        {
            DeviceCommand = PrepareHexQuery(CHFLASH_GET_CONFIG, start, end, null, 0, 0);
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetDeviceRecvBufferSize : OsmMessage
    {
        public RemoteCommand_GetDeviceRecvBufferSize() { }

        public RemoteCommand_GetDeviceRecvBufferSize(OsmCommandParams baseParams) : base(baseParams)
        {
            Command = "getDeviceRecvBufferSize";
        }

        /// <summary>
        /// Returns 0 when Size is "" or cannot be parsed, because int.TryParse leaves 0 on failure;
        /// "512" gives 512.
        /// </summary>
        public static int GetResponse(OsmMessage response)
        {
            int receiveSize = 0;
            if (response.Size != "")
            {
                int.TryParse(response.Size, out receiveSize);
            }
            return receiveSize;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetHistoryData : OsmSendAnyCommandRaw
    {
        public RemoteCommand_GetHistoryData() { }

        public RemoteCommand_GetHistoryData(OsmCommandParams commandParams, int start, int end) : base(commandParams)
        {
            // History reads use the CHFLASH_READ_EFLASH mask with the requested range and no
            // payload.
            DeviceCommand = PrepareHexQuery(CHFLASH_READ_EFLASH, start, end, null, 0, 0);
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetHWModules : OsmSendAnyCommand
    {
        public RemoteCommand_GetHWModules() { }

        public RemoteCommand_GetHWModules(OsmCommandParams commandParams) : base(commandParams)
        {
            DeviceCommand = "GETHWMODULES";
        }

        /// <summary>
        /// Skips everything up to the first ':' (or nothing if there is none), requires the rest to
        /// start with EOK=, then splits the remainder on ',' and casts each integer to
        /// DeviceModule. Example: "GETHWMODULES:EOK=1,3" yields modules 1 and 3; any other status
        /// returns null.
        /// </summary>
        public static DeviceModules GetResponse(OsmMessage receivedMsg)
        {
            string resultString = receivedMsg.SendAnyCommandResult;
            int colon = resultString.IndexOf(':');
            string gethwmodulesAnswer = resultString.Substring(colon + 1);
            if (!gethwmodulesAnswer.StartsWith("EOK="))
            {
                return null;
            }
            IEnumerable<DeviceModule> list = gethwmodulesAnswer.Substring(4).Split(',')
                                                               .Select(m => (DeviceModule)Int32.Parse(m));
            return new DeviceModules(list);
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetUsers : OsmSendAnyCommand
    {
        public RemoteCommand_GetUsers() { }

        public RemoteCommand_GetUsers(OsmCommandParams commandParams, string pin) : base(commandParams)
        {
            if (string.IsNullOrEmpty(pin))
            {
                pin = "";
            }
            DeviceCommand = "CPGETUSERS=" + pin;
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_GetUsersData : OsmSendAnyCommandRaw
    {
        public RemoteCommand_GetUsersData() { }

        public RemoteCommand_GetUsersData(OsmCommandParams commandParams, int start, int end) : base(commandParams)
        {
            DeviceCommand = PrepareHexQuery(CHFLASH_READ_EFLASH, start, end, null, 0, 0);
        }
    }


    [XmlRoot("packet")]
    public class RemoteCommand_InitAuth : OsmMessage
    {
        public RemoteCommand_InitAuth() { }
        public RemoteCommand_InitAuth(OsmCommandParams commandParams) : base(commandParams)
        {
            Command = "initAuth";
            Protocol = "chap-md5";
        }
    }

}
