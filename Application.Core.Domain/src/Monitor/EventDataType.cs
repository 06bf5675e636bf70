/*
 * Kinds of data an event carries, coded 0 to 4, with None as 0.
 */
namespace Application.Core.Domain.Monitor
{
    //Typ danych w monitoringu
    public enum EventDataType
    {
        None = 0,
        Integer = 1,
        String = 2,
        BinaryString = 3,
        ByteArray = 4
    };
}
