/*
 * Describes a wired output to add, by output number and name.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWiredOutput : NewZoneOrDevice
    {
        public ushort OutputNumber { get; set; }
        public string Name { get; set; }
    }
}
