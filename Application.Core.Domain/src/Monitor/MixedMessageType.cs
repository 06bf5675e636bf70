namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// None (3) marks messages that cannot be mixed with others.
    /// </summary>
    public enum MixedMessageType
    {
        ServerStart         = 0,
        CommandAndArguments = 1,
        FragmentedMessage   = 2,
        None                = 3 // not mixable command and arguments (e.g. user log in/out message)
    }
}
