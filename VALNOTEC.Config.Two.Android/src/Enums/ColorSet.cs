namespace VALNOTEC.Config.Two.Core.Enums
{
    /// <summary>
    /// Theme colour attributes of the summary bar segments, one per device group. A value is the
    /// attribute id itself, so callers cast it to int for IColorService.GetColorId(int).
    /// </summary>
    public enum ColorSet
    {
        Partitions = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentPartitions,
        WiredOutputs = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentWiredOutputs,
        SmartDevices = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentSmartDevices,
        Users = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentUsers,
        RemoteControllers = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentRemoteControllers,
        SmartTagMarkers = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentSmartTagMarkers,
        Detectors = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentDetectors,
        TotalSingleGroup = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentTotalSingleGroup,
        TotalTwoGroups = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentTotalTwoGroups,
        TotalThreeGroups = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentTotalThreeGroups,
        TotalFourGroups = global::VALNOTEC.Config.Two.Android.Resource.Attribute.CSummarySegmentTotalFourGroups
    }
}
