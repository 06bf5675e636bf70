/*
 * An empty abstract base type that declares no members and cannot be created directly.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public abstract class NewZoneOrDevice
    {

    }
}
