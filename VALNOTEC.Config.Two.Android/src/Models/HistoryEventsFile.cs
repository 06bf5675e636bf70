namespace VALNOTEC.Config.Two.Android.Models
{
    /// <summary>
    /// Marks a FileBase entry as a history-events file and adds nothing.
    /// </summary>
    public class HistoryEventsFile : FileBase
    {
    }
}
