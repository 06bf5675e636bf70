/*
 * Carries one file as raw bytes together with its file name.
 */
namespace Application.Core.Models
{
    public class Attachment
    {
        public byte[] Data { get; set; }

        public string FileName { get; set; }
    }
}
