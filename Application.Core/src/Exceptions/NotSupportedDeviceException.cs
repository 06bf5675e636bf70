/*
 * Message is built from the stored device type: the type name in parentheses, formatted with
 * string.Format, or an empty string when the type is DeviceType.None.
 */
using Application.Core.Domain.Device;
using System;

namespace Application.Core.Exceptions
{
    public class NotSupportedDeviceException : Exception
    {
        private DeviceType _deviceType;

        public NotSupportedDeviceException(DeviceType deviceType)
        {
            _deviceType = deviceType;
        }

        public override string Message
        {
            get
            {
                if (_deviceType != DeviceType.None)
                {
                    return string.Format("({0})", _deviceType);
                }
                return "";
            }
        }
    }
}
