/*
 * Marks models that expose a settable ModelGroup, so they can be assigned to a group.
 */
using Application.Core.Models;

namespace Application.Core.Interfaces
{
    public interface IGroupedModel
    {
        ModelGroup Group { get; set; }
    }
}
