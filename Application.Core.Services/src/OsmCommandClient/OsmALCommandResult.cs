/*
 * Lists the outcome codes for sending an OSM command: none, command error, sent, not sent, message
 * too long, sent without acknowledgement, and queue full.
 */
namespace Application.Core.Services.OsmCommandClient
{
    public enum OsmALCommandResult
    {
        None,
        CommandError,
        Send,
        NotSend,
        NotSendMsgTooLong,
        SendNoAck,
        QueueFull
    }
}
