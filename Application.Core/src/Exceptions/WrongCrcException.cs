/*
 * Signals a CRC mismatch and carries no message or extra data.
 */
using System;

namespace Application.Core.Exceptions
{
    public class WrongCrcException : Exception
    {
        public WrongCrcException()
        {
        }
    }
}
