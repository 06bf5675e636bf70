/*
 * A short message with an icon name and an icon foreground string.
 */
namespace Application.Core.Models
{
    public class SnackBarMessageModel
    {
        public string Message { get; set; }
        public string IconName { get; set; }
        public string IconForeground { get; set; }
    }
}
