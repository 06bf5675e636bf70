/*
 * Firmware update failure where IsWrongCode marks a rejected code; the parameterless constructor
 * sets that flag to false.
 */
using System;

namespace Application.Core.Exceptions
{
    public class FirmwareUpdateException : Exception
    {
        public bool IsWrongCode { get; set; }

        public FirmwareUpdateException()
            : this(false)
        {
        }

        public FirmwareUpdateException(bool isWrongCode)
        {
            IsWrongCode = isWrongCode;
        }
    }
}
