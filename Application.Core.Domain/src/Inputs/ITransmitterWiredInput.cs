/*
 * Wired input settings for transmitter devices: sensitivity, interlocking limits, response type
 * and a lock flag, added to the common input.
 */
using System;

namespace Application.Core.Domain.Inputs
{
    public interface ITransmitterWiredInput : IInput, ICloneable
    {
        uint Sensitivity { get; set; }
        bool IsInterlocking { get; set; }
        uint InterlockingViolations { get; set; }
        uint InterlockingDuration { get; set; }
        InputResponseType ResponseType { get; set; }
        bool IsLocked { get; set; }
    }
}
