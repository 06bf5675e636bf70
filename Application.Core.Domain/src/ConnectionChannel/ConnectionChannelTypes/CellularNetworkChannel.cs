/*
 * Describes a cellular network channel. Its type is fixed, it holds a primary server, a backup
 * server and a priority, and Clone produces a copy whose server objects are separate from this
 * one's.
 */
using System;
using Application.Core.Domain.Monitoring;

namespace Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes
{
	public class CellularNetworkChannel : IChannel
	{
		#region Implementation of IChannel

		public ChannelType Type => ChannelType.CellularNetwork;
		public ServerBaseInfo PrimaryServer { get; set; }
		public ServerBaseInfo BackupServer { get; set; }
		public byte Priority { get; set; }

		public CellularNetworkChannel()
		{
			// Only the primary starts flagged active, while the backup keeps IsActive false.
			PrimaryServer = new ServerBaseInfo {IsActive = true};
			BackupServer = new ServerBaseInfo();
		}

		#endregion Implementation of IChannel
		#region ICloneable
		public object Clone()
		{
			// Type is not assigned because it is a fixed getter, and both servers must be non-null
			// for Clone to run.
			return new CellularNetworkChannel
			{
				PrimaryServer = (ServerBaseInfo)this.PrimaryServer.Clone(),
				BackupServer = (ServerBaseInfo)this.BackupServer.Clone(),
				Priority = this.Priority,
			};
		}
		#endregion ICloneable
	}
}
