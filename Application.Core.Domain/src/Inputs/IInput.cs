/*
 * Describes the common shape of an input. The JsonSubtypes converter picks the concrete class
 * during deserialisation, using TransmitterWiredInput when the JSON has a property with that name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Inputs
{
    [JsonConverter(typeof(JsonSubTypes.JsonSubtypes))]
    [JsonSubTypes.JsonSubtypes.KnownSubTypeWithProperty(typeof(TransmitterWiredInput), nameof(TransmitterWiredInput))]
    public interface IInput : ICloneable
    {
        short Id { get; set; }
        string Name { get; set; }
        InputMode Mode { get; set; }
        IDictionary<short, bool> Partitions { get; set; }
    }
}
