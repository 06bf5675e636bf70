using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Utils
{
    /// <summary>
    /// Base of the classes that hold sets of static UniversalValue members.
    /// </summary>
    public class UniversalValuesList
    {
        /// <summary>
        /// Returns the first available entry with that Value. A value no entry has gives a new
        /// entry that keeps the number (shown as the number itself), so it is written back unchanged.
        /// </summary>
        public static UniversalValue FromValue(int value, IEnumerable<UniversalValue> available)
        {
            var found = available?.FirstOrDefault(v => v != null && v.Value == value);
            return found ?? new UniversalValue(value, value.ToString());
        }

        public static bool ContainsValue(int value, IEnumerable<UniversalValue> available)
        {
            return available != null && available.Any(v => v != null && v.Value == value);
        }
    }
}
