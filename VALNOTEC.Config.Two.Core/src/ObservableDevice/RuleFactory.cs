/*
 * Wraps a domain rule in a SmartHomeRuleObservable so it can be bound and edited.
 */
using Application.Core.Tcl.Domain.Rules;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public static class RuleFactory
    {
        public static SmartHomeRuleObservable Get(IRule rule)
        {
            return new SmartHomeRuleObservable(rule);
        }
    }
}
