/*
 * Pairs an integer id with a version number kept as a string.
 */
namespace Application.Core.Models
{
    public class VersionBaseInfo
    {
        public int Id { get; set; }
        public string Number { get; set; }
    }
}
