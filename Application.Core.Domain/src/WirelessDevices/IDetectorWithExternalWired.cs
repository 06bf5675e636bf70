/*
 * Capability exposing a settable integer for an external wired detector.
 */
namespace Application.Core.Domain.WirelessDevices
{
    public interface IDetectorWithExternalWired
    {
        int ExternalWiredDetector { get; set; }
    }
}
