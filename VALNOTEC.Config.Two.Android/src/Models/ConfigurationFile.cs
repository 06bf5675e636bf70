/*
 * Marks a FileBase entry as a configuration file and adds nothing.
 */
namespace VALNOTEC.Config.Two.Android.Models
{
    public class ConfigurationFile : FileBase
    {
    }
}
