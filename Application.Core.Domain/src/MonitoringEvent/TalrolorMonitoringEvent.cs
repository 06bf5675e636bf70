/*
 * Holds one monitoring event record as an 8-byte binary block: event type, number, priority, an
 * options bit field, duplicate count, SMS text index and a 16-bit SMS number. The five transport
 * flags are views over bits 0, 1, 2, 3 and 6 of Options, so setting a flag rewrites Options and
 * reading one tests it. Serialize and Deserialize must keep the same field order, because reading
 * relies on position alone. Equality and hashing use the stored fields, Signature renders the
 * options part as text, and Key packs type and number into one ushort.
 */
namespace Application.Core.Domain.MonitoringEvent
{
    using System;

    /// <summary>
    /// Событие для монитроринга
    /// 
    /// Размер структуры TalrolorMonitoringEvent + Duplicates (значение предоставленно разработчиками)
    /// </summary>
    public class TalrolorMonitoringEvent: ISerializable, IEquatable<TalrolorMonitoringEvent>
    {
        /// Тип события
        public MonitoringEventType EventType { get; set; }
        /// Номер события
        public byte Number { get; set; }
        /// Приоритет события
        public byte Priority { get; set; }
        /// Опции
        public byte Options { get; set; }
        /// Количество передач
        public byte Duplicates { get; set; }
        /// Номер автоматических СМС
        public byte SmsTextIndex { get; set; }
        /// Номер телефона для CMC/SmUSR (SMS/SMS User)
        public ushort SmsNumber { get; set; }
        
        /// Передавать по GPRS
        public bool IsGprs
        {
            // Each flag setter ORs its mask in for true and ANDs with the inverted mask for false,
            // leaving the other bits alone. Because ~ yields an int, the result is cast back to
            // byte. For example, Options 0x02 with IsGprs = true becomes 0x03, and IsGprs = false
            // then returns it to 0x02.
            set
            {
                Options = (byte)(value ? Options | GrpsMask : Options & (~GrpsMask)); }
            get { return (Options & GrpsMask) != 0; }
        }
        /// Передавать по SMS
        public bool IsSms
        {
            set { Options = (byte)(value ? Options | IsSmsMask : Options & (~IsSmsMask)); }
            get { return (Options & IsSmsMask) != 0; }
        }
        /// Передавать по Ethernet
        public bool IsEthernet
        {
            set { Options = (byte)(value ? Options | EthernetMask : Options & (~EthernetMask)); }
            get { return (Options & EthernetMask) != 0; }
        }
        /// Передавать по Wi-Fi
        public bool IsWifi
        {
            set { Options = (byte)(value ? Options | WifiMask : Options & (~WifiMask)); }
            get { return (Options & WifiMask) != 0; }
        }
        /// Передавать SMS пользователю
        public bool IsUserSms
        {
            set { Options = (byte)(value ? Options | UserSmsMask : Options & (~UserSmsMask)); }
            get { return (Options & UserSmsMask) != 0; }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so these masks are set before the
        /// constructors call the flag setters. Bits 4, 5 and 7 have no mask here and are only
        /// carried through Options.
        /// </summary>
        private readonly byte GrpsMask = 0b00000001;
        private readonly byte IsSmsMask = 0b00000010;
        private readonly byte EthernetMask = 0b00000100;
        private readonly byte WifiMask = 0b00001000;
        private readonly byte UserSmsMask = 0b01000000;

        public TalrolorMonitoringEvent()
        {
            EventType = MonitoringEventType.InputArm;
            Number = 0;
            Priority = 0;

            // Options is cleared first, so the flag setters that follow leave it at 0.
            Options = 0;
            Duplicates = 0;
            SmsTextIndex = 0;
            SmsNumber = 0;

            IsGprs = false;
            IsSms = false;
            IsEthernet = false;
            IsWifi = false;
            IsUserSms = false;
        }

        public TalrolorMonitoringEvent( TalrolorMonitoringEvent other )
        {
            EventType = other.EventType;
            Number = other.Number;
            Priority = other.Priority;
            // Options is copied whole first, which keeps bits 4, 5 and 7. The flag assignments
            // after it only rewrite their own bits with the same values. A null argument throws
            // NullReferenceException.
            Options = other.Options;
            Duplicates = other.Duplicates;
            SmsTextIndex = other.SmsTextIndex;
            SmsNumber = other.SmsNumber;
            IsGprs = other.IsGprs;
            IsSms = other.IsSms;
            IsEthernet = other.IsEthernet;
            IsWifi = other.IsWifi;
            IsUserSms = other.IsUserSms;
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        public void Deserialize( System.IO.BinaryReader reader )
        {
            // Reads exactly 8 bytes in the order Serialize writes them: six single bytes, then
            // SmsNumber as a little-endian UInt16. The flag properties need no read because they
            // derive from Options.
            EventType = ( MonitoringEventType )reader.ReadByte();
            Number = reader.ReadByte();
            Priority = reader.ReadByte();
            Options = reader.ReadByte();
            Duplicates = reader.ReadByte();
            SmsTextIndex = reader.ReadByte();
            SmsNumber = reader.ReadUInt16();
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        public void Serialize( System.IO.BinaryWriter writer )
        {
            // EventType is written as one byte, matching the ReadByte in Deserialize.
            writer.Write( ( byte )EventType );
            writer.Write( Number );
            writer.Write( Priority );
            writer.Write( Options );
            writer.Write( Duplicates );
            writer.Write( SmsTextIndex );
            writer.Write( SmsNumber );
        }

        public override bool Equals( object obj )
        {
            // A null, or an object of another type, becomes null through 'as', and the typed
            // overload turns that into false.
            return Equals( obj as TalrolorMonitoringEvent );
        }

        public bool Equals( TalrolorMonitoringEvent other )
        {
            return other != null &&
                   EventType == other.EventType &&
                   Number == other.Number &&
                   Priority == other.Priority &&
                   Options == other.Options &&
                   Duplicates == other.Duplicates &&
                   SmsTextIndex == other.SmsTextIndex &&
                   SmsNumber == other.SmsNumber &&
                   IsGprs == other.IsGprs &&
                   IsSms == other.IsSms &&
                   IsEthernet == other.IsEthernet &&
                   IsWifi == other.IsWifi &&
                   IsUserSms == other.IsUserSms;
        }

        /// <summary>
        /// Value hash built from the same fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap instead of throwing under checked builds.
            // The flag properties are left out, but they derive from Options, so equal objects
            // still hash alike.
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + EventType.GetHashCode();
                hash = hash * 23 + Number;
                hash = hash * 23 + Priority;
                hash = hash * 23 + Options;
                hash = hash * 23 + Duplicates;
                hash = hash * 23 + SmsTextIndex;
                hash = hash * 23 + SmsNumber;
                return hash;
            }
        }

        public string Signature
        {
            get
            {
                // For example, Options 0x43, SmsTextIndex 2 and SmsNumber 0x001A give
                // "43.02.001A.gs--u", since 0x43 sets bits 0, 1 and 6. EventType, Number, Priority
                // and Duplicates are not part of the signature.
                string retValue =
                    $"{Options.ToString("X2" )}.{SmsTextIndex.ToString("X2")}.{SmsNumber.ToString("X4")}." +
                    $"{(IsGprs?"g":"-" )}{(IsSms ? "s" : "-")}{(IsEthernet ? "e" : "-")}" +
                    $"{(IsWifi ? "w" : "-")}{(IsUserSms ? "u" : "-")}";

                return retValue;
            }
        }

        public ushort Key
        {
            get
            {
                // The enum value is shifted into the high byte and Number fills the low byte. For
                // an EventType whose value is 3 and a Number of 5, the key is 0x0305, which is
                // 773.
                return ( ushort ) ( ( ( ( ushort ) EventType ) << 8) + Number);
            }
        }
    }
}
