/*
 * Defines packet-level transport. It opens and closes the serial connection with a caller-supplied
 * CRC-8 function, sends Snap packets and receives a typed reply using a timeout and a start time.
 * It can also reset its cancellation token and flush pending input.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Snap;
using Application.Core.Interfaces;
using Application.Core.Models;

namespace Application.Core.Services.SnapPacketMediator
{
    public interface ISnapPacketMediator
    {
        /// <summary>
        /// canCancelWriting defaults to true.
        /// </summary>
        void SendPacket(SnapPacketBase packet, bool canCancelWriting = true);

        /// <summary>
        /// The reply type T is chosen by the caller, and startTime is passed along with timeout.
        /// </summary>
        T ReceivePacket<T>(TimeSpan timeout, DateTime startTime) where T : SnapPacketBase;

        /// <summary>
        /// getCrc8 maps a byte sequence to its one-byte checksum; closePortBeforeOpen defaults to
        /// true, as in ISnapService.
        /// </summary>
        void OpenConnection(ISerialPortAdapter serialPort, CancellationToken token, ConnectionFeedbackModel feedback, Func<IEnumerable<byte>, byte> getCrc8, bool closePortBeforeOpen = true);

        void CloseConnection();

        void ResetCancellationToken();

        void FlushInput(TimeSpan timeout);
    }
}
