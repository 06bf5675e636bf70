/*
 * Connection input with an optional integer mode, which is null when unset.
 */
namespace Application.Core.Models
{
    public class ReadMemoryInputModel : ConnectionInputModel
    {
        public int? Mode { get; set; }
    }
}
