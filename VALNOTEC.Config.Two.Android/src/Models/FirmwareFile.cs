namespace VALNOTEC.Config.Two.Android.Models
{
    /// <summary>
    /// Marks a FileBase entry as a firmware file and adds nothing.
    /// </summary>
    public class FirmwareFile : FileBase
    {
    }
}
