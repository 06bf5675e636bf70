/*
 * Turns an action into display text built from resource strings, one line per fact. GetActionText
 * picks a formatter by the action's Type and trims the trailing newline that AppendLine leaves.
 */
using System.Text;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Actions;
using Multiswitch = Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions.MultiswitchAction;
using Switch = Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions.SwitchAction;
using Thermostat = Application.Core.Tcl.Domain.Actions.Types.ZWaveAction.Actions.ThermostatAction;

namespace Application.Core.Services
{
    public class SmartHomeService: ISmartHomeService
    {
        /// <summary>
        /// A null action, a type without a case or a failed cast each give an empty string, since
        /// each formatter also returns empty for null.
        /// </summary>
        public string GetActionText(Action action)
        {
            if (action == null)
            {
                return string.Empty; 
            }

            var text = string.Empty;
            switch (action.Type)
            {
                case ActionType.Multiswitch:
                    text = GetMultiSwitchText(action as Multiswitch);
                    break;
                case ActionType.Switch:
                    text = GetSwitchActionText(action as Switch);
                    break;
                case ActionType.Thermostat:
                    text = GetThermostatActionText(action as Thermostat);
                    break;
            }

            text = text.TrimEnd();
            return text;
        }

        private string GetThermostatActionText(Thermostat action)
        {
            if (action == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            if (action.Temperature != null)
            {
                // Replace substitutes only the literal {0}, so other braces in the resource text
                // stay as they are. Temperature is divided by 10 before insertion, and no line is
                // added when it is null.
                builder.AppendLine(Resource.SetTemperaturToTemplate.Replace("{0}", $"{action.Temperature / 10 }"));
            }

            return builder.ToString();
        }

        private string GetSwitchActionText(Switch action)
        {
            if (action == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            builder.AppendLine(action.TurnOn ? Resource.TurnOn : Resource.TurnOff);

            return builder.ToString();
        }

        private string GetMultiSwitchText(Multiswitch action)
        {
            if (action == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            // Produces an on or off line, then a dimmer-level line only when LevelPercent has a
            // value; e.g. on with 50 gives two lines, the second with 50 in place of {0}.
            builder.AppendLine(action.TurnOn ? Resource.TurnOn : Resource.TurnOff);

            if (action.LevelPercent.HasValue)
            {
                builder.AppendLine(Resource.ChangeDimmerLevelToTemplate.Replace("{0}", $"{action.LevelPercent}"));
            }

            return builder.ToString();
        }
    }
}
