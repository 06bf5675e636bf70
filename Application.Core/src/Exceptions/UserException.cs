/*
 * Carries a caller-supplied message straight through to the base exception.
 */
using System;

namespace Application.Core.Exceptions
{
    public class UserException : Exception
    {
        public UserException(string message)
            : base(message)
        {
        }
    }
}
