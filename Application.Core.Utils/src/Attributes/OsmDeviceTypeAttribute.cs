using System;

namespace Application.Core.Utils.Attributes
{
    /// <summary>
    /// Short code the OSM server uses for a device type, e.g. "lx" or "cp".
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class OsmDeviceTypeAttribute : Attribute
    {
        public string Code { get; }

        public OsmDeviceTypeAttribute(string code)
        {
            Code = code;
        }
    }
}
