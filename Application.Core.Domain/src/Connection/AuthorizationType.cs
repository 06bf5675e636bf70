namespace Application.Core.Domain.Connection
{
    /// <summary>
    /// Values are ASCII character codes, so a level is exchanged as a single character such as '1'
    /// for Admin.
    /// </summary>
    public enum AuthorizationType
    {
        /// <summary>
        /// 0x33 ('3') has no member here.
        /// </summary>
        None =      (int)(char)'0', // 0x30
        Admin =     (int)(char)'1', // 0x31
        Installer = (int)(char)'2', // 0x32
        FirmwareUpdate = (int)(char)'4', // 0x34
        DeviceTemporarilyBlocked = (int)(char)'l', // 0x6C
        Unspecified = 0, // no reply byte matched a known type
    }
}
