/*
 * Extends DescriptionAttribute with a string array carried beside the description text. The
 * shorter constructors chain to the full one, so for them Data is an empty array, never null.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Application.Core.Utils
{
    [ExcludeFromCodeCoverage]
    public class DescriptionParametrizedAttribute : DescriptionAttribute
    {
        public string[] Data { get; }
        public DescriptionParametrizedAttribute() : this(string.Empty) { }
        public DescriptionParametrizedAttribute(string description) : this(description, new string[0]) { }
        public DescriptionParametrizedAttribute(string description, params string[] data) : base(description) { Data = data; }
    }
}
