using System;

namespace Application.Core.Utils.Attributes
{
    /// <summary>
    /// Marks an input response type that reacts with a delay.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DelayedAttribute : Attribute
    {
    }
}
