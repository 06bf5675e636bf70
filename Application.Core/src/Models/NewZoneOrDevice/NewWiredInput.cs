/*
 * Describes a wired input to add, by zone number and name.
 */
namespace Application.Core.Models.NewZoneOrDevice
{
    public class NewWiredInput : NewZoneOrDevice
    {
        public ushort ZoneNumber {get; set; }
        public string Name { get; set; }
    }
}
