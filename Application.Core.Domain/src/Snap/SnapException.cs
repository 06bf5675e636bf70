/*
 * Protocol error type; SnapPacketBase.Deserialize throws it, wrapping a FormatException, when a
 * reply's name does not match.
 */
using System;

namespace Application.Core.Domain.Snap
{
	public class SnapException : Exception
	{
		public SnapException(string message) : base(message)
		{
		}
		public SnapException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
