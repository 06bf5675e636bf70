namespace Application.Core.Domain.Device
{
    /// <summary>
    /// CP is fixed at 6, which is the Family value checked when matching TALROLOR300W hardware.
    /// </summary>
    public enum FamilyType
    {
        None = 0,
        LX,
        AG,
        PX,
        GD,
        ActiveTrackBased,
        CP = 6,
    }
}
