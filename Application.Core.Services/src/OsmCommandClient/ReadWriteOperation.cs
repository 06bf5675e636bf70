/*
 * Gives the direction of a transfer; None is -1, which keeps it apart from Read 0 and Write 1.
 */
namespace Application.Core.Services.OsmCommandClient
{
    public enum ReadWriteOperation
    {
        None = -1,
        Read = 0,
        Write = 1
    }
}
