/*
 * A list of DeviceModule values with its own type name; the second constructor copies the items of
 * an existing sequence.
 */
using System.Collections.Generic;

namespace Application.Core.Domain.Device
{
    public class DeviceModules : List<DeviceModule>
    {
        public DeviceModules()
        {
        }

        public DeviceModules(IEnumerable<DeviceModule> other) : base(other)
        {
        }
    }
}
