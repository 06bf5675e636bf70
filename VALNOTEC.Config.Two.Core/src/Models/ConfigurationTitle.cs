/*
 * A plain pair of title and description text with no behavior.
 */
namespace VALNOTEC.Config.Two.Core.Models
{
    public class ConfigurationTitle
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
