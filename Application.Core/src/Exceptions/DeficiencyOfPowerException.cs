using System;

namespace Application.Core.Exceptions
{
    /// <summary>
    /// The device reports too little power to take a firmware update.
    /// </summary>
    public class DeficiencyOfPowerException : Exception
    {
        public DeficiencyOfPowerException()
        {
        }

        public DeficiencyOfPowerException(string message)
            : base(message)
        {
        }
    }
}
