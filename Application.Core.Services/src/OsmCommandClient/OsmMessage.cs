/*
 * Maps the OSM msg element: each property is one XML attribute, and Connectors are child connector
 * elements. Messages are built from command parameters or copied from another message. Static
 * helpers parse a send-any result string and compare device types. GetResult checks that a reply
 * fits the request, and ToXML writes a compact, declaration-free XML string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Application.Core.Utils;


namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("msg")]
    public class OsmMessage
    {
		/// <summary>
		/// Public static fields that are not readonly, so changing one affects every message built
		/// afterwards. The constructor from parameters uses TTL_WRITE.
		/// </summary>
		public static int TTL_READ  = 45;
		public static int TTL_WRITE = 45;
		public static int TTL_RESET = 45;
        public static int TTL_HIST = 90;

        [XmlAttribute("sq")]
        public int Sq { get; set; }

        [XmlAttribute("command")]
        public string Command { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("sn")]
        public string Sn { get; set; }

        [XmlAttribute("protocol")]
        public string Protocol { get; set; }

        [XmlAttribute("challenge")]
        public string Challenge { get; set; }
        [XmlAttribute("data")]
        public string Data { get; set; }
        [XmlAttribute("challengeResponse")]
        public string ChallengeResponse { get; set; }

        [XmlAttribute("challengeResult")]
        public string ChallengeResult { get; set; }

        [XmlAttribute("deviceCommand")]
        public string DeviceCommand { get; set; }

        [XmlAttribute("sendAnyCommand")]
        public string SendAnyCommand { get; set; }

        [XmlAttribute("sendAnyCommandResult")]
        public string SendAnyCommandResult { get; set; }

        [XmlAttribute("ttl")]
        public string Ttl { get; set; }

        [XmlAttribute("src")]
        public string Src { get; set; }

        [XmlAttribute("size")]
        public string Size { get; set; }

        [XmlAttribute("phone")]
        public string Phone { get; set; }

        [XmlAttribute("schema")]
        public string Schema { get; set; }

        [XmlAttribute("status")]
        public string Status {get; set;}

        [XmlAttribute("response")]
        public string Response { get; set; }

        [XmlAttribute("key")]
        public string Key { get; set; }

        [XmlAttribute("SMSkey")]
        public string SMSkey { get; set; }

        [XmlAttribute("error")]
        public string Error { get; set; }

        [XmlAttribute("errorCode")]
        public string ErrorCode { get; set; }

        [XmlAttribute("errorDesc")]
        public string ErrorDesc { get; set; }

        [XmlAttribute("ac")]
        public string Ac { get; set; }

        [XmlAttribute("connectTime")]
        public string ConnectTime { get; set; }

        [XmlAttribute("cipher")]
        public string Cipher { get; set; }

        [XmlElement("connector")]
        public List<OsmConnector> Connectors { get; set; }

        /// <summary>
        /// Local status only; not written to or read from the XML.
        /// </summary>
        [XmlIgnore]
        public OsmCommandError OsmCommandError { get; set; }

        /// <summary>
        /// Local error text only; not written to or read from the XML.
        /// </summary>
        [XmlIgnore]
        public string ErrorMessage { get; set; }

        public OsmMessage()
        {
            Initialize();
        }

        /// <summary>
        /// Command stays empty here and is set by each request type. Ttl is the text form of
        /// TTL_WRITE, for example "45".
        /// </summary>
        public OsmMessage(OsmCommandParams commandParams)
        {
            Initialize();

            Sq = commandParams.Sq;
            Sn = commandParams.SerialNumber;
            Src = commandParams.DeviceSrc;
			Type = commandParams.DeviceType.GetOsmDeviceType();
			Ttl = TTL_WRITE.ToString();
		}

        /// <summary>
        /// The copy skips Initialize, so null values in msg stay null. Connectors is assigned by
        /// reference, so the copy shares the same list with msg.
        /// </summary>
        public OsmMessage(OsmMessage msg)
        {
            Sq = msg.Sq;
            Command = msg.Command;
            Type = msg.Type;
            Sn = msg.Sn;
            Protocol = msg.Protocol;
            Challenge = msg.Challenge;
            ChallengeResponse = msg.ChallengeResponse;
            ChallengeResult = msg.ChallengeResult;
            DeviceCommand = msg.DeviceCommand;
            SendAnyCommand = msg.SendAnyCommand;
            SendAnyCommandResult = msg.SendAnyCommandResult;
            Size = msg.Size;
            Ttl = msg.Ttl;
            Src = msg.Src;
            Phone = msg.Phone;
            Schema = msg.Schema;
            Status = msg.Status;
            Response = msg.Response;
            Key = msg.Key;
            SMSkey = msg.SMSkey;
            Error = msg.Error;
            ErrorCode = msg.ErrorCode;
            ErrorDesc = msg.ErrorDesc;
            OsmCommandError = msg.OsmCommandError;
            ErrorMessage = msg.ErrorMessage;
            Ac = msg.Ac;
            Connectors = msg.Connectors;
            ConnectTime = msg.ConnectTime;
            Cipher = msg.Cipher;
            Data = msg.Data;
        }

        private void Initialize()
        {
            Command = string.Empty;
            OsmCommandError = OsmCommandError.None;
            Connectors = new List<OsmConnector>();
        }

        public OsmHexCommand GetAnyCommandResult()
        {
            return GetAnyCommand(SendAnyCommandResult);
        }

        /// <summary>
        /// Layout after four skipped characters: two hex digits for the command, eight for the
        /// begin address, eight for the end address, then data bytes. This is why at least 22
        /// characters are required. Example: "xxxx05" + "00000010" + "00000012" + "ABCD" gives
        /// command 0x05, begin 0x10, end 0x12 and two bytes, which matches 0x12-0x10, so they are
        /// stored.
        /// </summary>
        public static OsmHexCommand GetAnyCommand(string anyCommandResult)
        {
            OsmHexCommand res = new OsmHexCommand();
            Byte command = 0;
            if ((anyCommandResult != null) && (anyCommandResult.Length >= 22))
            {
                command = Converters.HexToByte(anyCommandResult.Substring(4, 2));
                string data = anyCommandResult.Substring(6);
                UInt32 iMemBegin = Converters.HexToUInt(data.Substring(0, 8));
                UInt32 iMemEnd = Converters.HexToUInt(data.Substring(8, 8));
                var bytes = Converters.HexToByteArray(data.Substring(16), false);
				// Data is accepted only if empty or exactly end minus begin bytes long. If end is
				// below begin, the unsigned difference wraps, so only empty data passes. On a
				// mismatch with a nonzero command, res keeps the values set by new
				// OsmHexCommand().
				if ((bytes.Length == 0) || (bytes.Length == (iMemEnd - iMemBegin)))
				{
					res.command = command;
					res.iBegin = iMemBegin;
					res.iEnd = iMemEnd;
					res.bytes = bytes;
				}
            }
            // Null input, short input or a zero command byte all give a zero range and no bytes.
            if (command == 0)
            {
                res.iBegin = 0;
                res.iEnd = 0;
                res.bytes = new Byte[0];
            }
            return res;
        }

        /*
        * Return empty string if the result doesn't fit the request.
        */
        public string GetResult(OsmMessage msgSent)
        {
            // Only an OsmSendAnyCommand reply is checked against the sent DeviceCommand prefix;
            // that check needs a non-null result. For any other message type the result is
            // returned unchecked and may be null.
            string res = SendAnyCommandResult;
            if ((msgSent is OsmSendAnyCommand) && !res.StartsWith((msgSent as OsmSendAnyCommand).DeviceCommand))
            {
                res = "";
            }
            return res;
        }

        public override string ToString()
        {
            return "" + Command + " (sq:" + Sq.ToString() + ")";
        }

        /// <summary>
        /// The serializer is built for the runtime type, so a subclass is written with its own
        /// XmlRoot. The empty namespace mapping keeps xmlns attributes out of the output.
        /// </summary>
        public string ToXML()
        {
            string strRes = "";

            var xmlns = new XmlSerializerNamespaces();
            xmlns.Add(System.String.Empty, System.String.Empty);
            XmlSerializer mySerializer = new XmlSerializer(GetType());
            XmlWriterSettings myXWSettings = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true };
            using (StringWriter myWriter = new StringWriter())
            {
                using (XmlWriter myXW = XmlWriter.Create(myWriter, myXWSettings))
                {
                    mySerializer.Serialize(myXW, this, xmlns);
                    strRes += myWriter.ToString();
                }
            }
            return strRes;
        }

        /// <summary>
        /// "cp" and "gd" are treated as the same type in either order, so CompareType("gd","cp") is
        /// true. Anything else needs exact, case-sensitive equality, and a null type0 throws.
        /// </summary>
        public static bool CompareType(string type0, string type1)
        {
            if ((type0.Equals("cp") && (type1.Equals("gd"))) || ((type0.Equals("gd")) && type1.Equals("cp")))
                return true;
            else return type0.Equals(type1);
        }

        
    }
}
