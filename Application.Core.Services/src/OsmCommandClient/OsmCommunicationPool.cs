/*
 * Tracks outstanding commands in a dictionary keyed by sequence number, each entry pairing the
 * sent packet with its response actions.
 */
using System.Collections.Generic;


namespace Application.Core.Services.OsmCommandClient
{
    class OsmCommunicationItem
    {
        public OsmCommunicationItem(OsmPacket packet, OsmResponseActions actions)
        {
            Packet = packet;
            Actions = actions;
        }
        public OsmPacket Packet { get; set; }

        public OsmResponseActions Actions { get; set; }
    }


    class OsmCommunicationPool: Dictionary<int, OsmCommunicationItem>
    {
        public void Add(int sq, OsmPacket packet, OsmResponseActions actions)
        {
            // Locks the pool itself around the insert; base.Add throws ArgumentException if that
            // sequence number is already present.
            lock (this)
            {
                base.Add(sq, new OsmCommunicationItem(packet, actions));
            }
        }

    }
}
