/*
 * Pairs a piece of text with a color given as a hex string.
 */
namespace Application.Core.Models
{
    public class ColoredText
    {
        public string Text { get; set; }
        public string ColorHexString { get; set; }
    }
}
