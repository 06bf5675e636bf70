/*
 * Renders return with Value in braces; a null Value gives the line "return {}" followed by \r\n.
 */
namespace Application.Core.Tcl.Domain.Commands.Tcl
{
    public class ReturnCommand : ITclCommand
    {
        public string Value { get; set; }

        public ReturnCommand()
        {
        }

        public string ToTcl()
        {
            return @"return {" + (Value != null ? Value : string.Empty) + "}\r\n";
        }
    }
}
