/*
 * Named language with a shortcut; ToString returns Name, so lists display it.
 */
namespace Application.Core.Domain.Localization
{
    public class Language
    {
        public string Name { get; set; }
        public string Shortcut { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
