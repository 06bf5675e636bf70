/*
 * Three channel types (Ethernet, SMS and Wi-Fi) each hold a primary and a backup server record, a
 * one-byte priority and a fixed ChannelType. The Ethernet and Wi-Fi channels use ServerBaseInfo
 * and mark the primary server active when constructed. The SMS channel uses SmsModeServerBaseInfo
 * and leaves both records at their defaults. Clone builds a new channel from each server's own
 * Clone and the same priority, so the copy holds separate server objects whenever those Clone
 * methods return new instances.
 */
using System;
using Application.Core.Domain.Monitoring;

namespace Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes
{
    public class EthernetChannel : IChannel, ICloneable
    {
        public ChannelType Type => ChannelType.Ethernet;

        public ServerBaseInfo PrimaryServer { get; set; }
        public ServerBaseInfo BackupServer { get; set; }
        public byte Priority { get; set; }

        /// <summary>
        /// Only the primary starts active; the backup keeps its default state until it is changed
        /// somewhere else.
        /// </summary>
        public EthernetChannel()
        {
            PrimaryServer = new ServerBaseInfo { IsActive = true };
            BackupServer = new ServerBaseInfo();
        }

        public object Clone()
        {
            // The casts assume that both servers are non-null and that their Clone returns the
            // same type.
            return new EthernetChannel
            {
                PrimaryServer = (ServerBaseInfo)PrimaryServer.Clone(),
                BackupServer = (ServerBaseInfo)BackupServer.Clone(),
                Priority = Priority
            };
        }
    }

    public class SmsModeChannel : IChannel, ICloneable
    {
        public ChannelType Type => ChannelType.Sms;

        public SmsModeServerBaseInfo PrimaryServer { get; set; }
        public SmsModeServerBaseInfo BackupServer { get; set; }
        public byte Priority { get; set; }

        public SmsModeChannel()
        {
            PrimaryServer = new SmsModeServerBaseInfo();
            BackupServer = new SmsModeServerBaseInfo();
        }

        public object Clone()
        {
            return new SmsModeChannel
            {
                PrimaryServer = (SmsModeServerBaseInfo)PrimaryServer.Clone(),
                BackupServer = (SmsModeServerBaseInfo)BackupServer.Clone(),
                Priority = Priority
            };
        }
    }

    public class WifiChannel : IChannel, ICloneable
    {
        public ChannelType Type => ChannelType.Wifi;

        public ServerBaseInfo PrimaryServer { get; set; }
        public ServerBaseInfo BackupServer { get; set; }
        public byte Priority { get; set; }

        public WifiChannel()
        {
            PrimaryServer = new ServerBaseInfo { IsActive = true };
            BackupServer = new ServerBaseInfo();
        }

        public object Clone()
        {
            return new WifiChannel
            {
                PrimaryServer = (ServerBaseInfo)PrimaryServer.Clone(),
                BackupServer = (ServerBaseInfo)BackupServer.Clone(),
                Priority = Priority
            };
        }
    }
}
