/*
 * Result holder pairing a boolean code check with an authorization type.
 */
using Application.Core.Domain.Connection;

namespace Application.Core.Models
{
    public class AccessToEmiFileResult
    {
        public bool IsCorrectCode { get; set; }
        public AuthorizationType AuthorizationType { get; set; }
    }
}
