/*
 * Data holder for one value-bar segment: its index, length, label and colour bytes.
 */
namespace Application.Core.MvvmApp.Models
{
    public class ValueBarStep
    {
        public int Index { get; set; }

        public int Length { get; set; }

        public string Label { get; set; }

        public byte[] ColorData { get; set; }

    }
}
