/*
 * Builds Tcl script text by appending each command object's ToTcl output to one StringBuilder, so
 * the order of calls is the order of the script. An optional header sets the EVENT and TIME_EVENT
 * variables that the conditions from ReactOnEvent, ReactOnEvents and AddScene compare against.
 * Device methods append Z-Wave switch, dimmer, thermostat, battery, temperature and power
 * commands. WrapToCommand brackets everything built so far, and Build may append a return command
 * before returning the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Application.Core.Tcl.Domain.Commands;
using Application.Core.Tcl.Domain.Commands.Tcl;
using Application.Core.Tcl.Domain.Commands.ZWave;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.Events.Types;
using Application.Core.Tcl.Domain.Events.Types.Time;
using Application.Core.Utils;
using JetBrains.Annotations;

namespace Application.Core.Tcl.Builder
{
    public class TclBuilder : ITclBuilder
    {
        /// <summary>
        /// Tcl variable holding the full source-name-detail event word that conditions compare
        /// against.
        /// </summary>
        private const string EventLabel = "EVENT";
        /// <summary>
        /// Tcl variable holding only source and name, used for minute ticks and scene runs where
        /// the detail is checked separately or not at all.
        /// </summary>
        private const string TimeEventLabel = "TIME_EVENT";
        private bool _addHeader;
        private bool _addEndingCommands;
        private StringBuilder _resultBuilder;
        

        /// <summary>
        /// The header is written first, so the event variables are set before any later condition
        /// reads them; addEndingCommands is only stored here and takes effect in Build.
        /// </summary>
        public TclBuilder(bool addHeader, bool addEndingCommands)
        {
            _addHeader = addHeader;
            _addEndingCommands = addEndingCommands;
            _resultBuilder = new StringBuilder();
            if (_addHeader)
            {
                AddHeader();
            }
        }

        /// <summary>
        /// A null or empty zoneEvent adds nothing; otherwise the body runs when $EVENT equals the
        /// event word, which BracedWord keeps literal.
        /// </summary>
        public ITclBuilder ReactOnEvent(string zoneEvent, string tclContent)
        {
            if (string.IsNullOrEmpty(zoneEvent))
            {
                return this;
            }
            var command = new IfCommand($"${EventLabel} eq {BracedWord(zoneEvent)}", tclContent);
            AddCommand(command);
            return this;
        }

        /// <summary>
        /// Generating expression, looks like:
        /// [ || [in $EVENT {event_1 event_2 event_3}]
        /// 	[== [dict get $EVENT ev_data -value] 20] 
        ///     [&&  ] 
        /// ]
        /// where:
        /// [|| - either one of expression must be trie
        /// [in - the specified attribute must contain at least on of specified events
        /// [== [dict get $EVENT ev_data -value] & is raw btw equal
        /// [ && [== [dict get $EVENT ev_data -was] 30] [<[<=  [dict get $EVENT ev_data -value] 35]] in this case event data has to contain two values: which value is btw the range and which value has been.
        /// </summary>
        /// <param name="tclContent"></param>
        /// <param name="zoneEvents"></param>
        public ITclBuilder ReactOnEvents(ICollection<Event> zoneEvents, string tclContent)
        {
            // A null or empty collection adds nothing, not even the always-false if.
            if (zoneEvents == null || zoneEvents.Count == 0)
            {
                return this;
            }

            // The condition is one prefix-form OR: "[|| " opens it, each event category appends
            // fragments, and "]" closes it; comparing builder length with these markers tells
            // whether anything was appended.
            string hardcoded = $"[{"||"} ";
            string hardtail = $"]";
            StringBuilder expressionBuilder = new StringBuilder(hardcoded);
            
            // All ITclSimpleEvent entries collapse into one membership test: source ZONE, name A,
            // detail 1 gives the word ZONE-A-1 and [in $EVENT {ZONE-A-1}]; escaping keeps spaces
            // or brackets from splitting or evaluating a word.
            string simpleEvents = zoneEvents.
                                        Where(e => e is ITclSimpleEvent).
                                        Count() > 0 ? 
                                        $"[in ${EventLabel} {{{ string.Join(" ", zoneEvents.Where(e => e is ITclSimpleEvent).Select(e => EscapeTclWord($"{e.Source}-{e.Name}-{e.Detail}")))}}}]" : 
                                        null;
            // simple events
            if (simpleEvents != null )
            {
                // A newline-tab separator is added only after an earlier fragment, so the OR never
                // begins with an empty operand.
                if (expressionBuilder.Length > hardcoded.Length)
                {
                    expressionBuilder.Append(" \r\n\t");
                }

                expressionBuilder.Append(simpleEvents);
            }

            IEnumerable<ITclEqualEvent> equalEvents = zoneEvents.
                Where(e => e is ITclEqualEvent).
                Select(e => e as ITclEqualEvent);
            // Each equal event becomes its own AND: the event word matches, ev_data has -value,
            // and that value equals Value, with a missing -value read as 0.
            string equals = equalEvents.Count() > 0 ?
                string.Join(" \r\n\t", equalEvents.Select(e => $"[{"&&"} [{"eq"} ${EventLabel} {BracedWord($"{e.Source}-{e.Name}-{e.Detail}")}] [dict exists [{"ev_data"}] -value] [{"=="} {e.Value} [dict getdef [{"ev_data"}] -value 0]]]")) :
                        null;
            if (equals != null)
            {
                if (expressionBuilder.Length > hardcoded.Length)
                {
                    expressionBuilder.Append(" \r\n\t");
                }
                expressionBuilder.Append(equals);
            }

            // range events
            IEnumerable<ITclRangeEvent> rangeEvents = zoneEvents.
                    Where(e => e is ITclRangeEvent).
                    Select(e => e as ITclRangeEvent);

            // A range event matches only when the value enters the range: -value lies within
            // LowerValue..UpperValue inclusive and -was lies outside it. With 30..35, value 32
            // after was 28 matches, value 32 after was 33 does not.
            string ranges = rangeEvents.Count() > 0 ?
                string.Join(" \r\n\t", rangeEvents.
                                    Select(e => $"[{"&&"} [{"eq"} ${EventLabel} {BracedWord($"{e.Source}-{e.Name}-{e.Detail}")}] [dict exists [{"ev_data"}] -value] [dict exists [{"ev_data"}] -was] \r\n" +
                                        $"\t[{"&&"} [{"<="} [dict getdef [{"ev_data"}] -value 0] {e.UpperValue}] [{">="} [dict getdef [{"ev_data"}] -value 0] {e.LowerValue}]] \r\n" +
                                        $"\t[{"||"} [{"<"} [dict getdef [{"ev_data"}] -was 0] {e.LowerValue}] [{">"} [dict getdef [{"ev_data"}] -was 0] {e.UpperValue}]]]")) :
                null;

            if (ranges != null)
            {
                if (expressionBuilder.Length > hardcoded.Length)
                {
                    expressionBuilder.Append(" \r\n\t");
                }
                expressionBuilder.Append(ranges);
            }

            // time 
            IEnumerable<ITclTimeEvent> timeEvents = zoneEvents.
                Where(e => e is ITclTimeEvent).
                Select(e => e as ITclTimeEvent);
            string times = null;
            if (timeEvents.Count() > 0)
            {
                // The set dt command goes into the script at once, ahead of the if appended at the
                // end, so $dt holds -dt (0 if absent) when the condition runs; each such call
                // appends another set.
                SetCommand dt = new SetCommand("dt", "[dict getdef [ev_data] -dt 0]");
                AddCommand(dt);
                times = string.Join(" \r\n\t",
                    timeEvents.
                        Select(e =>
                        {
                            var d = string.Join(" ", 
                                        e.DaysOfWeek.Select(day =>
                                         $"{Functions.EnumDescriptionToString(day)}"));
                            // Matches a TIME-MINUTE_TICK whose weekday from clock format %a is
                            // among the listed days and whose hour and minute equal Time; the
                            // HH:mm format renders 7:05 as 07:05, the form %H:%M gives.
                            return "[&& [eq $" + TimeEventLabel + " {TIME-MINUTE_TICK}] [in [clock format $dt -format %a] {" + d + "}] " +
                                         $"[eq {e.Time:HH\\:mm} [clock format $dt -format %H:%M]]]";
                        }));
            }

            if (times != null)
            {
                if (expressionBuilder.Length > hardcoded.Length)
                {
                    expressionBuilder.Append(" \r\n\t");
                }
                expressionBuilder.Append(times);
            }

            IEnumerable<ITclSceneEvent> sceneEvents = zoneEvents.
                Where(e => e is ITclSceneEvent).
                Select(e => e as ITclSceneEvent);
            // Scene events match a TIME_EVENT of SCENE-RUN whose ev_detail equals the escaped
            // scene name.
            string scenes = sceneEvents.Count() > 0 ?
                string.Join(" \r\n\t", sceneEvents.Select(scene => $"[{"&&"} [eq ${TimeEventLabel} {{SCENE-RUN}}] [eq [{"ev_detail"}] {EscapeTclWord(scene.SceneName)}]]")) :
                null;
            if (scenes != null)
            {
                if (expressionBuilder.Length > hardcoded.Length)
                {
                    expressionBuilder.Append(" \r\n\t");
                }
                expressionBuilder.Append(scenes);
            }

            expressionBuilder.Append(hardtail);
            
            // If no category appended a fragment, such as when no event implements any of the five
            // interfaces, the condition is the always-false [== 1 0], so the body is emitted but
            // never runs.
            var command = new IfCommand(expressionBuilder.Length > hardcoded.Length + hardtail.Length ? expressionBuilder.ToString() : $"[== 1 0]", tclContent);

            AddCommand(command);
            return this;
        }

        public ITclBuilder TurnOnWallplug(int node)
        {
            var command = new ZwSwitchCommand(ZwSwitchCommand.ZwSwitchCommandType.Set, node) { Value = "ON" };
            AddCommand(command);
            return this;
        }

        public ITclBuilder TurnOffWallplug(int node)
        {
            var command = new ZwSwitchCommand(ZwSwitchCommand.ZwSwitchCommandType.Set, node) { Value = "OFF"};
            AddCommand(command);
            return this;
        }

        public ITclBuilder TurnOffDimmer(byte node)
        {
            ZwMultiSwitchCommand command = new ZwMultiSwitchCommand(ZwMultiSwitchCommand.ZwMultiSwitchCommandType.Set, node) { Value = "OFF" };
            AddCommand(command);
            return this;
        }

        public ITclBuilder TurnOnDimmer(byte node, [CanBeNull]int? levelPercent)
        {
            // A null, zero or negative level sends ON; a positive level is sent as its number, so
            // 40 becomes "40", with no upper bound applied here.
            ZwMultiSwitchCommand command = new ZwMultiSwitchCommand(ZwMultiSwitchCommand.ZwMultiSwitchCommandType.Set, node)
            { Value = levelPercent == null || levelPercent <= 0 ? "ON" : $"{levelPercent}" };
            AddCommand(command);
            return this;
        }

        public ITclBuilder SetThermostat(int node, int value)
        {
            var command = new ZwThermostatCommand(ZwThermostatCommand.ZwThermostatCommandType.Set, node) { Value = $"{value}"};
            AddCommand(command);
            return this;
        }

        public ITclBuilder AddScene(string name, string actions)
        {
            // Matches the full $EVENT word SCENE-RUN-name, with name kept literal by BracedWord.
            var command = new IfCommand($"[{"eq"} $EVENT " + BracedWord("SCENE-RUN-" + name) + "]", actions);
            AddCommand(command);
            return this;
        }

        public ITclBuilder GetThermostat(int node)
        {
            var command = new ZwThermostatCommand(ZwThermostatCommand.ZwThermostatCommandType.Get, node);
            AddCommand(command);
            return this;
        }

        public ITclBuilder Print(string content)
        {
            var command = new PutsCommand(content);
            AddCommand(command);
            return this;
        }

        public ITclBuilder WrapToCommand()
        {
            // Wraps everything built so far, header included, in one bracketed command after
            // trimming trailing whitespace; later calls append after the closing bracket.
            string result = _resultBuilder.ToString();
            string wrappedResult = WrapToCommand(result);
            _resultBuilder = new StringBuilder(wrappedResult);
            return this;
        }
        private string WrapToCommand(string value)
        {
            return $"[{value.TrimEnd()}]";
        }

        public ITclBuilder GetDeviceBatteryState(int node)
        {
            ZwBatteryCommand command = new ZwBatteryCommand(node);
            AddCommand(command);
            return this;
        }

        public ITclBuilder GetDeviceTemperature(int node)
        {
            ZwTemperatureCommand command = new ZwTemperatureCommand(node);
            AddCommand(command);
            return this;
        }

        /// <summary>
        /// Not on ITclBuilder, so only reachable through the concrete type.
        /// </summary>
        public ITclBuilder GetDevicePower(int node)
        {
            ZwPowerCommand command = new ZwPowerCommand(node);
            AddCommand(command);
            return this;
        }

        /// <summary>
        /// The return command is added only when ending commands are enabled; each Build call
        /// appends another one.
        /// </summary>
        public string Build(string returnValue)
        {
            if (_addEndingCommands)
            {
                AddReturnCommand(returnValue);
            }
            return _resultBuilder.ToString();
        }

        /// <summary>
        /// Appended verbatim, with no escaping or separator.
        /// </summary>
        public ITclBuilder AddRawTcl(string content)
        {
            _resultBuilder.Append(content);
            return this;
        }

        /// <summary>
        /// Returns content, ending with an empty return command when ending commands are enabled
        /// </summary>
        /// <returns></returns>
        public string Build()
        {
            if (_addEndingCommands)
            {
                AddReturnCommand(string.Empty);
            }
            return _resultBuilder.ToString();
        }

        private void AddHeader()
        {
            // EVENT joins the Source, Name and Detail command results with hyphens, and TIME_EVENT
            // joins only the first two.
            var source = Functions.EnumDescriptionToString(TclEventTypes.Source);
            var n = Functions.EnumDescriptionToString(TclEventTypes.Name);
            var d = Functions.EnumDescriptionToString(TclEventTypes.Detail);

            var cmd = new SetCommand(EventLabel, $"\"[{source}]-[{n}]-[{d}]\"");
            AddCommand(cmd);
            var timeCmd = new SetCommand(TimeEventLabel, $"\"[{source}]-[{n}]\"");
            AddCommand(timeCmd);
        }

        private void AddReturnCommand(string value)
        {
            var returnCommand = new ReturnCommand { Value = value };
            AddCommand(returnCommand);
        }

        private void AddCommand(ITclCommand command)
        {
            var content = command.ToTcl();
            _resultBuilder.Append(content);
        }

        /// <summary>
        /// Braces keep text literal, but a brace or backslash inside could unbalance them, so such
        /// text falls back to backslash escaping: "A B" gives {A B}, "a{b" gives a\{b, and null
        /// gives {}.
        /// </summary>
        private static string BracedWord(string value)
        {
            var text = value ?? string.Empty;
            if (text.IndexOfAny(new[] { '{', '}', '\\' }) < 0)
            {
                return "{" + text + "}";
            }
            return EscapeTclWord(text);
        }

        private static string EscapeTclWord(string value)
        {
            var sb = new StringBuilder();
            foreach (var c in value ?? string.Empty)
            {
                if (char.IsControl(c))
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                    continue;
                }
                // Whitespace and backslash, braces, brackets, dollar, quote and semicolon get a
                // leading backslash, so a space stays inside the word and $ or [ is not
                // substituted.
                if (char.IsWhiteSpace(c) || "\\{}[]$\";".IndexOf(c) >= 0)
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
