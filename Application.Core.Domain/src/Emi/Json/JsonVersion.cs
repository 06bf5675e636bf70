/*
 * One name/value string pair for the version list of JsonConfiguration.
 */
namespace Application.Core.Domain.Emi.Json
{
    public class JsonVersion
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
