/*
 * Kinds of wireless device, numbered 0 to 16. Value 11 is skipped, so casting 11 gives an unnamed
 * value rather than an error. SmartTag's description reads SmartTagMarker.
 */
using System.ComponentModel;
namespace Application.Core.Domain.WirelessDevices
{
    public enum WirelessDeviceType
    {
        [Description("Detector")]
        Detector = 0,
        [Description("MotionDetector")]
        MotionDetector = 1,
        [Description("MotionDetectorPircam")]
        MotionDetectorPircam = 2,
        [Description("MagneticContact")]
        MagneticContact = 3,
        [Description("SmartTagMarker")]
        SmartTag = 4,
        [Description("Keypad")]
        Keypad = 5,
        [Description("RemoteController")]
        RemoteController = 6,
        [Description("Siren")]
        Siren = 7,
        /// <summary>
        /// FlameDetector and every member after it carry no Description attribute, unlike the eight
        /// members before them.
        /// </summary>
        FlameDetector = 8,
        GlassBreakDetector = 9,
        SmokeDetector = 10,
        OpenCollectorDetector = 12,
        SingleButton = 13,
        DoubleButton = 14,
        SmartWireless = 15,
        RepeaterWithSirenWired = 16,
    }

}
