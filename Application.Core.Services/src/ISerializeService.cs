/*
 * Defines serialization on plain objects, untyped on the way out and typed by T on the way back.
 */
namespace Application.Core.Services
{
    public interface ISerializeService
    {
        T Deserialize<T>(object serialized);
        object Serialize(object deserialized);
    }
}
