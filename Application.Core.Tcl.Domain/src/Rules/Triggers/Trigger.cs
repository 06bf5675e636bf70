/*
 * Empty class implementing ITrigger with no data or behavior.
 */
namespace Application.Core.Tcl.Domain.Rules.Triggers
{
	public class Trigger : ITrigger
	{
	}
}
