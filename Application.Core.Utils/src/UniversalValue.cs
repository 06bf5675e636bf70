namespace Application.Core.Utils
{
    /// <summary>
    /// An id plus its display text, used like an enum member whose text is localized. The shared
    /// static instances (connection steps, button functions) are compared by reference, so Equals
    /// is not overridden.
    /// </summary>
    public class UniversalValue
    {
        /// <summary>
        /// The number stored on the device or used as the step id.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Code name of the value, e.g. "Out1On"; empty when the constructor was not given one.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The text shown to the user.
        /// </summary>
        public string RepresentationValue { get; set; } = string.Empty;

        /// <summary>
        /// Extra flag given to the constructor; for connection steps it marks a step without a
        /// measurable progress.
        /// </summary>
        public bool ParamAsBool { get; set; }

        public UniversalValue()
        {
        }

        public UniversalValue(int id, string representationValue, bool additionalInformation = false)
        {
            Value = id;
            RepresentationValue = representationValue ?? string.Empty;
            ParamAsBool = additionalInformation;
        }

        /// <summary>
        /// The text is the template with "{0}" replaced by number, e.g. "Output {0} on" and 2 give
        /// "Output 2 on".
        /// </summary>
        public UniversalValue(int id, string template, int number, string name)
        {
            Value = id;
            RepresentationValue = (template ?? string.Empty).Replace("{0}", number.ToString());
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// Sets a text worked out at run time and returns this same instance, so code that matches
        /// the value by reference still finds it.
        /// </summary>
        public UniversalValue Label(string text)
        {
            RepresentationValue = text ?? string.Empty;
            return this;
        }

        public override string ToString()
        {
            return RepresentationValue;
        }
    }
}
