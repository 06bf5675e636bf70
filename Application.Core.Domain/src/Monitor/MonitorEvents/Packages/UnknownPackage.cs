/*
 * Represents a package whose type has no dedicated decoder; it keeps the type it was created with
 * and adds no decoding of its own.
 */
namespace Application.Core.Domain.Monitor.MonitorEvents.Packages
{
    public class UnknownPackage : MultiStatusPackage
    {
        public override MultiStatusPackageType Type { get; }

        public UnknownPackage(MultiStatusPackageType packageType)
        {
            Type = packageType;
        }
    }
}
