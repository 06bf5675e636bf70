/*
 * Holds a byte array in a mutable object so that several holders can share it and swap its
 * Content.
 */
using System;

namespace Application.Core.Services.OsmCommandClient {
    public class Buffer {
        public byte[] Content { get; set; }
    }
}
