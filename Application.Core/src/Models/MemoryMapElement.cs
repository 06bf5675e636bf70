/*
 * One memory map entry: a type name, an integer index and a string value.
 */
namespace Application.Core.Models
{
    public class MemoryMapElement
    {
        public string Type { get; set; }

        public int Index { get; set; }

        public string Value { get; set; }
    }
}
