/*
 * Signals overridden history and carries no message or extra data.
 */
using System;

namespace Application.Core.Exceptions
{
    public class HistoryOverridenException : Exception
    {
        public HistoryOverridenException() { }
    }
}
