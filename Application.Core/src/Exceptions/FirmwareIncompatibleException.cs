/*
 * Signals incompatible firmware and carries no message or extra data.
 */
using System;

namespace Application.Core.Exceptions
{
    public class FirmwareIncompatibleException : Exception
    {
        public FirmwareIncompatibleException()
        {
        }
    }
}
