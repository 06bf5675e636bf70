namespace Application.Core.Services
{
    /// <summary>
    /// Marker for the library service; the implementation holds no members of its own.
    /// </summary>
    public interface ILibraryService
    {
    }
}
