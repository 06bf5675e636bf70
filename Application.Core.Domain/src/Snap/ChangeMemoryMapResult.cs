/*
 * Result codes 0x00 to 0x06 for a memory map change. Correct is zero, and every other member names
 * an error.
 */
namespace Application.Core.Domain.Snap
{
    public enum ChangeMemoryMapResult
    {
        Correct = 0x00,
        AuthorizationError = 0x01,
        MemoryRangeError = 0x02,
        FlashWriteError = 0x03,
        MemorySizeError = 0x04,
        BufferSizeError = 0x05,
        Error = 0x06,
    }
}
