/*
 * Builds a Tcl "dict get" or "dict exists" line. ToTcl takes the subcommand word from each enum
 * member's Description attribute through Functions.GetAttributeDescription, then prefixes the
 * variable name with a dollar sign.
 */
using System.ComponentModel;
using Application.Core.Utils;

namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    public class DictCommand : ITclCommand
    {
        /// <summary>
        /// The Description strings are the exact Tcl words written out, so changing one changes the
        /// generated script.
        /// </summary>
        public enum DictOperationType
        {
            [Description("get")] Get,
            [Description("exists")] Exists
        }

        public DictOperationType Type { get; }

        public string DictionaryVariable { get; }

        public string Key { get; }

        public DictCommand(DictOperationType type, string dictionaryVariable, string key)
        {
            Type = type;
            DictionaryVariable = dictionaryVariable;
            Key = key;
        }

        public string ToTcl()
        {
            // Variable and key are inserted without quoting. For example, Get, "d", "k" gives
            // "dict get $d k".
            return "dict " + Functions.GetAttributeDescription(Type) + " $" +
                   DictionaryVariable + " " + Key + "\n";
        }
    }
}
