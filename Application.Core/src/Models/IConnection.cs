/*
 * A connection with a fixed Guid and type and a changeable name.
 */
using Application.Core.Domain.Connection;
using System;

namespace Application.Core.Models
{
    public interface IConnection
    {
        Guid Id { get; }
        ConnectionType Type { get; }
        string Name { get; set; }
    }
}
