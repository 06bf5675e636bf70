/*
 * Turns monitor events into localized log lines, using an XML description of event classes loaded
 * per device type. LoadEventsListForDevice fills that description and resets state. GetEventName
 * then feeds events, read forward or backward, through a one-event buffer that joins split events
 * whose fragments arrive separately. GetSingleEventName builds the text from resource keys, detail
 * tables and extra-data schemes. Ids come from one counter that rises when reading forward and
 * falls when reading backward; calling GetEventName with null flushes the buffer and restarts that
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;
using XmlEventsSettings = Application.Core.Domain.Monitor.XmlEventsSettings;
using Application.Core.Resources;
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Device;
using Application.Core.Utils;
using Application.Core.Factories;

namespace Application.Core.Services.LogService
{
    public class LogService : ILogService
    {
        /// <summary>
        /// Pairs an event class's list settings with the matching type definition.
        /// GetEventDefinition leaves eventsList null for an unindexed class, and eventType null
        /// when no definition matches.
        /// </summary>
        private class EventDef
        {
            public XmlEventsSettings.EventsList eventsList;          // events list this event belongs to
            public XmlEventsSettings.EventType eventType;            // event type definition within this list

            public EventDef(XmlEventsSettings.EventsList eventsList, XmlEventsSettings.EventType eventType)
            {
                this.eventsList = eventsList;
                this.eventType = eventType;
            }
        }

        private DeviceType _currentDeviceType;
        /// <summary>
        /// Capability flags of the last loaded device type. GetSingleEventName reads them only for
        /// the A1D8 detail transform, so a device must be loaded before such an event is named.
        /// </summary>
        private DeviceSupportedProperties _support;
        /// <summary>
        /// Parsed event description, reused across loads; each reload deserializes into this same
        /// object.
        /// </summary>
        private XmlDeviceEvents _deviceEvents;
        private readonly IAssetsService _assetsService;

        private NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Callbacks keyed by a definition's NamesSource value; each maps a detail number to a name
        /// that is appended to the event text. SetNamesSource replaces any entry with the same key.
        /// </summary>
        private Dictionary<string, Func<int, string>> NamesSource;
        /// <summary>
        /// Next Id to hand out. Reset puts it mid-range so it can move in either direction.
        /// </summary>
        private int _eventNumber;
        /// <summary>
        /// This field and the three below hold the buffered split event: its first monitor event,
        /// its hash, its definition, and its name parameters, into which later fragments are
        /// joined. Emitting or Reset clears all four together, and storing sets all four together.
        /// </summary>
        private MonitorEventBase _lastMonitorEvent;
        private string _lastEventHash = "";
        private EventDef _lastEventDef;
        private EventNameParams _lastEventParams = null;
        /// <summary>
        /// Together with the type check, this flag forces a reload until a description has been
        /// deserialized once.
        /// </summary>
        private bool _eventsLoaded = false;

        public LogService(IAssetsService assetsService)
        {
            _deviceEvents = new XmlDeviceEvents();
            _assetsService = assetsService;

            NamesSource = new Dictionary<string, Func<int, string>>();
            _lastEventParams = null;
            // Starting at Monitor only sets the reported type; the first LoadEventsListForDevice
            // call always loads a description.
            _currentDeviceType = DeviceType.Monitor;
        }

        /// <summary>
        /// Builds a blank device of the requested type, takes its capability flags, and reads its
        /// events file from assets. It then deserializes that file and resets the buffer and the Id
        /// counter.
        /// </summary>
        public void LoadEventsListForDevice(DeviceType deviceType)
        {
            // A reload happens on the first call and when the device type changes. A repeated call
            // for the same type keeps the buffered state and the id counter.
            if (!_eventsLoaded || deviceType != _currentDeviceType)
            {
                string xml = "";
                IDevice device = DeviceFactory.GetBlankDevice(deviceType, false);
                _support = device.Properties.Support;

                // A failed asset read is swallowed, leaving xml empty; deserialization and reset
                // still run.
                try
                {
                    xml = _assetsService.GetResourceTextAssets(device.Properties.EventsFileName);
                }
                catch (Exception)
                {
                }

                LoadEventsFromXml(xml, device);
                Reset();
            }
        }

        /// <summary>
        /// The stored type is taken from the device object, and later comparisons in
        /// LoadEventsListForDevice are made against it.
        /// </summary>
        private void LoadEventsFromXml(string xml, IDevice device)
        {
            _deviceEvents.Deserialize(xml,device);
            _currentDeviceType = device.Type;
            _eventsLoaded = true;
        }

        private void ClearNamesSource()
        {
            NamesSource = new Dictionary<string, Func<int, string>>();
        }

        public void SetNamesSource(string type, Func<int, string> source)
        {
            NamesSource[type] = source;
        }

        //Получить название события по префиксу и коду
        //Если совпадает с кодом (не определилось имя) - возвращается код в скобках.
        private string GetResource(string prefix, string code)
        {
            string res = Resource.ResourceManager.GetString(prefix + code);

            // A missing key yields the code in brackets, so code "5" gives "[5]" when the key is
            // absent, and an empty code gives an empty string. The result is never null.
            if (res == null)
                return (code != "")? "["+code+"]":code;

            return res;
        }

        private string GetEventHash(EventNameParams eventParams)
        {
            return GetEventHash(eventParams.Class, eventParams.Type, eventParams.Number);
        }
        /// <summary>
        /// Builds the text key that identifies one event kind: class name, type and number in
        /// decimal, so class C, type 3, number 7 gives "C.3.7". Split fragments are matched by
        /// comparing these keys.
        /// </summary>
        private string GetEventHash(MonitorEventClass eventClass, byte eventType, byte eventNumber)
        {
            return eventClass.ToString() + "." + eventType.ToString() + "." + eventNumber.ToString();
        }

        private EventDef GetEventDefinition(EventNameParams eventParams)
        {
            XmlEventsSettings.EventType ev_def = null;
            XmlEventsSettings.EventsList eventsList = null;
            if (eventParams != null)
            {
                MonitorEventClass eventClass = eventParams.Class;
                string cls = eventClass.ToString();

                if (_deviceEvents.EventClassIndex.ContainsKey(eventClass))
                {
                    int index = _deviceEvents.EventClassIndex[eventClass];
                    eventsList = new XmlEventsSettings.EventsList(_deviceEvents.EventsLists[index]);

                    // Among definitions with the same type, the one with the largest Number not
                    // above the event's number wins. A definition therefore covers the numbers
                    // from its own up to the next one: with definitions at 0 and 16, number 20
                    // picks 16 and number 5 picks 0.
                    List<XmlEventsSettings.EventType> ev_def_list =
                        _deviceEvents.EventsLists[index]
                            .EventTypes.FindAll(x => x.Type == eventParams.Type && x.Number <= eventParams.Number);

                    if (ev_def_list.Count > 0)
                    {
                        if (ev_def_list.Count > 1)
                            ev_def_list = ev_def_list.OrderByDescending(x => x.Number).ToList();

                        ev_def = ev_def_list[0];
                    }
                }
            }
            return new EventDef(eventsList, ev_def);
        }

        /// <summary>
        /// Drops any buffered fragment without emitting it. Ids restart at int.MaxValue / 2, which
        /// is 1073741823, leaving about a billion steps of room in each direction.
        /// </summary>
        public void Reset()
        {
            _lastMonitorEvent = null;
            _lastEventParams = null;
            _lastEventDef = null;
            _lastEventHash = "";
            _eventNumber = int.MaxValue / 2;
        }

        /// <summary>
        /// If 'monitorEvent' is null and internal buffer have unprocessed event - we get result, otherwise we get an empty list
        /// </summary>
        public ICollection<LogEvent> GetEventName(MonitorEventBase monitorEvent, EventsDirection direction = EventsDirection.Normal)
        {
            ICollection<LogEvent> events = new List<LogEvent>();

            // With an event given, the result is null when its type has no definition; otherwise
            // it holds zero, one or two finished lines.
            if (monitorEvent != null)
                events = direction == EventsDirection.Normal? GetEventNameNormal(monitorEvent): GetEventNameBackwards(monitorEvent);
            else
            {
                // A flush: the buffered split event is named even though no terminating fragment
                // arrived. Any failure while naming is swallowed, and the event is lost.
                if (_lastMonitorEvent != null)
                {
                    try
                    {
                        LogEvent ev = GetSingleEventName(_lastEventParams, _lastEventDef, _lastMonitorEvent);
                        if (ev != null)
                            ev.Id = direction == EventsDirection.Normal ? _eventNumber++ : _eventNumber--;
                        events.Add(ev);
                    }
                    catch (Exception)
                    {

                    }
                }
                // Runs after every flush, even when nothing was buffered, so the Id counter
                // restarts as well.
                Reset();
            }
            return events;
        }

        /// <summary>
        /// Forward reading. A split event starts with a fragment whose definition has
        /// NextFragmentIn set. It continues with fragments whose hash has the buffered class, that
        /// NextFragmentIn as type, and the buffered number. Fragment data is joined until it
        /// contains a zero byte, and any other event ends the buffered one early. Lines come out in
        /// arrival order with rising Ids.
        /// </summary>
        private ICollection<LogEvent> GetEventNameNormal(MonitorEventBase monitorEvent)
        {
            List<LogEvent> events = new List<LogEvent>();

            EventDef eventDef = null;
            bool split_able = false;

            string eventHash = "";
            EventNameParams eventParams = monitorEvent != null ? monitorEvent.GetNameParams() : null;

            if (eventParams != null)
            {
                eventDef = GetEventDefinition(eventParams);
                eventHash = GetEventHash(eventParams);

                // A NextFragmentIn below zero means the type is never split. An event with no
                // matching type definition makes the whole call return null and leaves the buffer
                // untouched.
                if (eventDef != null && eventDef.eventType != null)
                    split_able = eventDef.eventType.NextFragmentIn >= 0;
                else
                    return null;    // unknown event type

                bool process_last = false;
                bool process_current = false;
                bool store_current = false;
                bool lastDataNull = false;

                if (split_able)
                {
                    if (_lastMonitorEvent != null)
                    {
                        // next event for split feature is specified
                        string nextFragmentHash = GetEventHash(_lastEventParams.Class, (byte)_lastEventDef.eventType.NextFragmentIn, _lastEventParams.Number);

                        // The expected hash always comes from the buffered parameters and
                        // definition. A head of class C, type 10, number 2 with NextFragmentIn 11
                        // accepts only fragments hashed C.11.2.
                        if (eventHash == nextFragmentHash)
                        {
                            // current event is joined to the last
                            _lastEventParams.Join(eventParams, EventsDirection.Normal);
                            // Only the zero-byte flag of the joined data is used; the decoded
                            // string is discarded. Once that flag is set, the joined event is
                            // emitted, and the current fragment needs no separate handling since
                            // its data is already inside the joined parameters.
                            GetNullTerminatedString(_lastEventParams.Data.VByteArray, ref lastDataNull);

                            if (lastDataNull)
                                process_last = true;
                        }
                        else
                        {
                            // sequence was broken earlier by new event
                            // last event should be terminated
                            process_last = true;

                            // After the interrupted event ends, the new fragment is emitted at
                            // once if it already holds a zero byte. Otherwise it becomes the new
                            // buffered head.
                            GetNullTerminatedString(eventParams.Data.VByteArray, ref lastDataNull);

                            if (lastDataNull)
                                process_current = true;
                            else
                                store_current = true;
                        }
                    }
                    else
                    {
                        // new event for which split feature is specified
                        GetNullTerminatedString(eventParams.Data.VByteArray, ref lastDataNull);
                        if (lastDataNull)
                        {
                            // we have self terminated event - no buffering, just process it
                            process_current = true;
                        }
                        else
                        {
                            store_current = true;
                        }
                    }
                }
                else
                {
                    // event for which split feature is not specified
                    if (_lastMonitorEvent != null)
                        process_last = true;
                    // A plain event ends any buffered split event first, so that event is emitted
                    // before it and gets the lower Id.
                    process_current = true;
                }

                // Emitting clears the buffer before the store step below, so a fragment stored in
                // the same call replaces it.
                if (process_last)
                {
                    LogEvent ev = GetSingleEventName(_lastEventParams, _lastEventDef, _lastMonitorEvent);
                    ev.Id = _eventNumber++;
                    events.Add(ev);
                    _lastEventHash = "";
                    _lastMonitorEvent = null;
                    _lastEventParams = null;
                    _lastEventDef = null;
                }

                if (process_current)
                {
                    LogEvent ev = GetSingleEventName(eventParams, eventDef, monitorEvent);
                    ev.Id = _eventNumber++;
                    events.Add(ev);
                }

                if (store_current)
                {
                    _lastEventHash = eventHash;
                    _lastMonitorEvent = monitorEvent;
                    _lastEventParams = eventParams;
                    _lastEventDef = eventDef;
                }
            }

            return events;
        }

        /// <summary>
        /// Backward reading: events arrive newest first. A buffered fragment waits for an earlier
        /// event whose own NextFragmentIn hash equals the buffered hash. Lines come out with
        /// falling Ids. A new split fragment is always buffered first, even if it holds a zero
        /// byte.
        /// </summary>
        private ICollection<LogEvent> GetEventNameBackwards(MonitorEventBase monitorEvent)
        {
            List<LogEvent> events = new List<LogEvent>();

            EventNameParams eventParams = monitorEvent != null ? monitorEvent.GetNameParams() : null;

            if (eventParams != null)
            {
                EventDef eventDef = null;
                bool split_able = false;

                string eventHash = "";
                eventDef = this.GetEventDefinition(eventParams);
                eventHash = GetEventHash(eventParams);

                if (eventDef != null && eventDef.eventType != null)
                    split_able = eventDef.eventType.NextFragmentIn >= 0;
                else
                    return null;    // unknown event type

                bool process_last = false;
                bool process_current = false;
                bool store_current = false;
                bool currentDataNull = false;

                if (split_able)
                {
                    // next event for split feature is specified

                    if (_lastMonitorEvent != null)
                    {
                        // Unlike forward reading, the expected hash is built from the current
                        // event's definition. It is compared with the hash stored when the buffer
                        // was started, and later joins leave that stored hash unchanged.
                        string nextFragmentHash = GetEventHash(eventParams.Class, (byte)eventDef.eventType.NextFragmentIn, eventParams.Number);

                        if (_lastEventHash == nextFragmentHash)
                        {
                            // current event is joined to the last
                            GetNullTerminatedString(eventParams.Data.VByteArray, ref currentDataNull);

                            // When this fragment's data holds a zero byte, the buffered event is
                            // emitted and this fragment becomes the new buffer. Otherwise its data
                            // is joined into the buffered parameters in reversed direction, and
                            // nothing is emitted.
                            if (currentDataNull)
                            {
                                // EOS of self terminated event
                                process_last = true;
                                store_current = true;
                            }
                            else
                                _lastEventParams.Join(eventParams, EventsDirection.Reversed);
                        }
                        else
                        {
                            // sequence was broken earlier by new event
                            // last event should be terminated
                            process_last = true;
                            // The buffered event is emitted and the current fragment is buffered
                            // in its place.
                            store_current = true;
                        }
                    }
                    else
                    {
                        // new event for which split feature is specified
                        store_current = true;
                    }
                }
                else
                {
                    // event for which split feature is not specified
                    process_last = true;
                    // A plain event also goes through process_last, which emits a buffered event
                    // if there is one and clears the buffer in any case.
                    process_current = true;
                }

                if (process_last)
                {
                    if (_lastMonitorEvent != null)
                    {
                        LogEvent ev = GetSingleEventName(_lastEventParams, _lastEventDef, _lastMonitorEvent);
                        ev.Id = _eventNumber--;
                        events.Add(ev);
                    }
                    _lastEventHash = "";
                    _lastMonitorEvent = null;
                    _lastEventParams = null;
                    _lastEventDef = null;
                }

                if (process_current)
                {
                    LogEvent ev = GetSingleEventName(eventParams, eventDef, monitorEvent);
                    // The counter decrements after use: starting at 1073741823, the first emitted
                    // line gets that Id and the next one 1073741822.
                    ev.Id = _eventNumber--;
                    events.Add(ev);
                }

                if (store_current)
                {
                    _lastEventHash = eventHash;
                    _lastMonitorEvent = monitorEvent;
                    _lastEventParams = eventParams;
                    _lastEventDef = eventDef;
                }
            }

            return events;
        }

        /// <summary>
        /// Builds the display text in stages. First comes the class name, then a base text from a
        /// detail resource or a type/detail key. Next a detail value goes into {1}, with an
        /// optional {2}. Last, extra data from the event payload is appended through
        /// ExtraDataPattern. Returns null only when the event has no events list.
        /// </summary>
        private LogEvent GetSingleEventName(EventNameParams eventParams, EventDef eventDef, MonitorEventBase monitorEvent)
        {
            DateTime dateTime = eventParams.DateTime;
            MonitorEventClass eventClass = eventParams.Class;
            int type = eventParams.Type;
            int number = eventParams.Number;
            MixedValue data = eventParams.Data;

            string cls = eventClass.ToString();
            // The class name is replaced by its translated resource when one exists, and the
            // default resource prefix below is built from that translated name.
            string resourceEventClassName = this._deviceEvents.Settings["ResourceCategoryPrefix"] + cls;
            string translatedEventClassName = Resource.ResourceManager.GetString(resourceEventClassName);
            if (!string.IsNullOrEmpty(translatedEventClassName))
                cls = translatedEventClassName;

            bool hasClass = this._deviceEvents.EventClassIndex.ContainsKey(eventClass);

            String resPref = null;

            String msgId1 = null;
            String msgId2 = null;
            String msgId3 = null;

            bool needFormat = true;
            String str1 = null;
            String str3 = null;

            String final_text = null;

            String strPattern = " {1}";
            String strType = "";

            XmlEventsSettings.EventType ev_def = eventDef.eventType;
            XmlEventsSettings.EventsList eventsList = eventDef.eventsList;

            // Only an enabled list with a matched definition produces a composed text; otherwise
            // the fallback at the end applies.
            if (eventsList != null && ev_def != null && eventsList.Enabled)
            {
                // The null-coalescing covers the whole concatenation: a list's own ResourcePrefix
                // wins, else "MonitorEvent" + class + "_" is used.
                resPref = eventsList.ResourcePrefix ?? "MonitorEvent" + cls + "_";
                if (eventsList.DetailPattern != null) strPattern = eventsList.DetailPattern;
                // strType names the event type in resource keys: either the definition's code or
                // its numeric type.
                strType = eventsList.UseEventTypeCode ? ev_def.Code : ev_def.Type.ToString();

                // The detail number is the event number shifted by the definition's offset, so
                // number 3 with DetailListOffset 10 looks up detail 13.
                int detailNum = number + ev_def.DetailListOffset;
                string detailName = ev_def.UseEventDetails ?? "Detail";
                if (ev_def.EventDetails.Count > 0 || ev_def.EventCount > 1)
                {
                    // A detail with a ResKey gives the base text directly and turns formatting
                    // off. A detail with a code instead keys both the base text
                    // (type__detail__code) and the detail value (_detail__code); Code2 is kept for
                    // {2}. With no matching detail, only the value key _detail__13 is prepared.
                    XmlEventsSettings.EventDetail event_detail = ev_def.EventDetails.Find(x => x.Number == detailNum);
                    if (event_detail != null)
                    {
                        if (!string.IsNullOrEmpty(event_detail.ResKey))
                        {
                            str1 = Resource.ResourceManager.GetString(event_detail.ResKey);
                            needFormat = false;
                        }
                        else
                        {
                            str3 = event_detail.Code;
                            msgId2 = strType + "__" + detailName + "__" + str3;
                            msgId3 = "_" + detailName + "__" + str3;
                        }
                        msgId1 = event_detail.Code2;
                    }
                    else
                    {
                        msgId3 = "_" + detailName + "__" + detailNum.ToString();
                    }
                }
                if (str1 == null && str3 == null)
                {
                    // Reached when no detail supplied a text or code. The value becomes the raw
                    // event number, or, for the A1D8 transform on devices that support it, the
                    // number minus StartingIndex converted by Converters.ToA1A8Standard.
                    int detailnumo = number - ev_def.StartingIndex;
                    // get special transformation
                    string transform = ev_def.DetailTransform;
                    if (transform == "A1D8" && !this._support.A1D8LineNumbers)
                        transform = null;
                    if (transform != null && transform == "A1D8")
                        str3 = Converters.ToA1A8Standard((short)detailnumo);
                    else
                        str3 = number.ToString();

                    msgId2 = strType + "__" + detailName + "__" + str3;
                }

                // A base text found here is formatted later only if it contains {1}.
                if (str1 == null && msgId2 != null)
                {
                    str1 = Resource.ResourceManager.GetString(resPref + msgId2);
                    if (str1 != null)
                    {
                        needFormat = str1.Contains("{1}");
                    }
                }

                // A resource for the value key, when present, replaces the detail value chosen
                // above.
                if (msgId3 != null)
                {
                    string nstr = Resource.ResourceManager.GetString(resPref + msgId3);
                    if (nstr != null)
                        str3 = nstr;
                }

                // Last resort: the type alone goes through GetResource, or the detail value
                // without formatting when the type text is empty. GetResource never returns null,
                // so from here on str1 is always set.
                if (str1 == null)
                {
                    if (strType == "")
                    {
                        strType = str3;
                        needFormat = false;
                    }
                    str1 = GetResource(resPref, strType);
                }

                if (str1 != null)
                {
                    if (needFormat)
                    {
                        // Only definitions with several events or a detail table get a value. An
                        // optional name from the registered NamesSource callback is appended as
                        // __name. When the base text has no {1}, the list's DetailPattern (default
                        // " {1}") is appended first, so base "Zone" with value "5" becomes "Zone
                        // 5".
                        if (ev_def.EventCount > 1 || ev_def.EventDetails.Count > 0)
                        {
                            if (ev_def.NamesSource != null && NamesSource.ContainsKey(ev_def.NamesSource))
                            {
                                var tmp = NamesSource[ev_def.NamesSource](detailNum);

                                if (tmp != null && tmp != "")
                                    str3 = str3 + "__" + tmp;
                            }

                            if (!str1.Contains("{1}") && str3 != "")
                                str1 += strPattern;

                            str1 = str1.Replace("{1}", str3);

                            if (msgId1 != null)
                                str1 = str1.Replace("{2}", msgId1);
                        }
                    }
                    final_text = str1;

                    // Extra data is decoded only when ExtraData is set and the event carries data.
                    // Each scheme slot reads one value from the payload, as an integer, a byte at
                    // Offset, or a string.
                    if (ev_def.ExtraData != null && data != null)
                    {
                        String str = ev_def.ExtraDataScheme.Pattern;

                        var extraDataDict = new Dictionary<int, string>();

                        bool discardResult = true;
                        for (int i = 0; i < ev_def.ExtraDataScheme.ExtraDataList.Count; i++)
                        {
                            string textValue = "#" + i.ToString();
                            XmlEventsSettings.ExtraData eventExtraData = ev_def.ExtraDataScheme.ExtraDataList[i];
                            int valueNum = 0;
                            string textDetail = "";
                            bool showTextDetail = true;

                            switch (eventExtraData.Type)
                            {
                                case EventDataType.Integer:
                                    valueNum = data.VInteger;
                                    textDetail = valueNum.ToString();
                                    showTextDetail = false;
                                    break;
                                case EventDataType.ByteArray:
                                    int offset = eventExtraData.Offset;

                                    // A negative or out-of-range offset, or a missing byte array,
                                    // leaves the slot unread and contributing nothing. If no slot
                                    // reads a value, the whole extra text is dropped.
                                    if (offset >= 0)
                                        if (data.VByteArray != null)
                                            if (offset < data.VByteArray.Length)
                                            {
                                                valueNum = data.VByteArray[offset];
                                                textDetail = valueNum.ToString();
                                                showTextDetail = false;
                                            }
                                    break;
                                case EventDataType.String:
                                    textDetail = data.VString;
                                    showTextDetail = false;
                                    break;
                            }

                            textValue = textDetail;

                            if (!showTextDetail)
                            {
                                discardResult = false;

                                List<XmlEventsSettings.EventDetail> eventDetails = ev_def.ExtraDataScheme.ExtraDataList[i].EventDetails;
                                bool showDefaultEventDetail = true;
                                // With Flags set, the value is a bit mask: every detail whose
                                // Number shares a bit adds its resource name, joined by the slot's
                                // Join text. So value 5 with details 1, 2 and 4 names details 1
                                // and 4. If no bit matches, the value is treated as 0 for the
                                // plain lookup below.
                                if (eventExtraData.Flags > 0)
                                {
                                    List<string> strList = new List<string>();
                                    for (int j = 0; j < eventDetails.Count; j++)
                                    {
                                        if ((eventDetails[j].Number & valueNum) > 0)
                                        {
                                            showDefaultEventDetail = false;
                                            strList.Add(GetResource(resPref + "_" + eventExtraData.UseEventDetails + "__",eventDetails[j].Code));
                                        }
                                    }

                                    textValue = String.Join(eventExtraData.Join, strList.ToArray());
                                    if (showDefaultEventDetail)
                                        valueNum = 0;
                                }

                                if (showDefaultEventDetail)
                                {
                                    XmlEventsSettings.EventDetail eventDetail = eventDetails.Find(x => x.Number == valueNum);
                                    if (eventDetail != null)
                                        textValue = GetResource(resPref + "_" + eventExtraData.UseEventDetails + "__", eventDetail.Code);
                                }

                                if (eventExtraData.NamesSource != null)
                                {
                                    string userName = null;

                                    switch (eventExtraData.NamesSource)
                                    {
                                        // Users maps 0 to the administrator text, and other values
                                        // below 250 to the user text plus the number; larger
                                        // values keep the text found so far. WirelessSQ formats
                                        // the value as a percentage in the wireless template.
                                        case "Users":
                                            if (valueNum == 0)
                                                userName = Resource.Admin;
                                            else if (valueNum < 250)
                                                userName = Resource.User + " " + valueNum.ToString();
                                            break;

                                        case "WirelessSQ":
                                            userName = string.Format(Resource.WirelessEventSQTemplate, Functions.ValueToPercentString(valueNum, false));
                                            break;
                                        default:
                                            break;
                                    }

                                    if (!string.IsNullOrEmpty(userName))
                                        textValue = userName;
                                }

                                // Empty slot text is not stored, so its placeholder is erased
                                // below.
                                if (!string.IsNullOrEmpty(textValue))
                                    extraDataDict[i] = textValue;
                            }
                        }

                        if (!discardResult)
                        {
                            // Without a scheme Join, each {i} takes its own slot text. With a
                            // Join, the stored texts are joined in storage order into {0}, and all
                            // placeholders from {0} to {9} are then cleared.
                            if (ev_def.ExtraDataScheme.Join == null)
                            {
                                for (int i = 0; i < ev_def.ExtraDataScheme.ExtraDataList.Count; i++)
                                    if (extraDataDict.ContainsKey(i))
                                        str = str.Replace("{" + i.ToString() + "}", extraDataDict[i]);
                            } else
                            {
                                // if Join attribute set then {0} replace with Joined values
                                str = String.Format(str, String.Join(ev_def.ExtraDataScheme.Join, extraDataDict.Values.ToList()));

                                // if Join attribute set then {i} always set to empty string
                                for (int i = 0; i <= 9; i++)
                                    str = str.Replace("{" + i.ToString() + "}", "");
                            }

                            // erase all unsubstituted values
                            String str_edata = str;
                            // Placeholders {0} to {8} left without a value are removed. The extra
                            // text is then combined with the base text through ExtraDataPattern,
                            // which by default is a plain concatenation.
                            for (int i = 0; i <= 8; i++)
                                str_edata = str_edata.Replace("{" + i.ToString() + "}", "");

                            final_text = String.Format(ev_def.ExtraDataPattern ?? "{0}{1}", final_text, str_edata);
                        }
                    }
                }
            }

            if (final_text == null)
            {
                // A known list that produced no text, such as a disabled list, falls back to the
                // class name with type and number in brackets. With no list, the event is logged
                // as unknown and dropped.
                if (eventsList != null)
                {
                    final_text = cls + " [" + type.ToString() + "," + number.ToString() + "]";
                } else
                {
                    logger.Warn("unknown event [class=" + ((int)eventClass).ToString() + ", id=" + type.ToString() + ", num=" + number.ToString() + "]");
                    return null;
                }
            }

            // Display flags, image and class are taken from the monitor event for the finished
            // line.
            return new LogEvent(dateTime, monitorEvent)
            {
                Text = final_text,
                ShowOnLog = monitorEvent.ShowOnLog,
                SaveToFile = monitorEvent.SaveToFile,
                EventClass = eventClass,
                ImageResourceName = monitorEvent.ImageResourceName,
                ImageColor = monitorEvent.ImageColor
            };

        } //GetSingleEventName

        /// <summary>
        /// функция для переделки строки в массив байт
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            // Encodes as UTF-8 with no byte order mark; a null string throws.
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Scans to the first zero byte, reports whether one was found, and decodes the bytes
        /// before it as UTF-8, falling back to hex digits without separators if decoding throws.
        /// Bytes 41 42 00 43 give "AB" with the flag set. The split logic above uses only the flag.
        /// </summary>
        private string GetNullTerminatedString(byte[] input, ref bool nullCharFound)
        {
            nullCharFound = false; int i = 0;
            for (; i < input.Length; i++)
                if (input[i] == 0)
                {
                    nullCharFound = true;
                    break;
                }

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            string s = "";
            try
            {
                s = encoding.GetString(input, 0, i);
            }
            catch
            {
                s = System.BitConverter.ToString(input, 0, i).Replace("-", "");
            }
            return s;
        }

        /// <summary>
        /// Pure lookup on the number: with toOutput true, six numbers match, otherwise fourteen;
        /// every other number returns false.
        /// </summary>
        public static bool EventRelated(byte number, bool toOutput)
        {
            if (toOutput)
            {
                switch (number)
                {
                    case 4:
                    case 5:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                        return true;
                }
            }
            else
            {
                switch (number)
                {
                    case 0:
                    case 1:
                    case 12:
                    case 13:
                    case 26:
                    case 27:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Monitor until the first load; afterwards, the type of the device whose description was
        /// last loaded.
        /// </summary>
        public DeviceType GetDeviceType()
        {
            return _currentDeviceType;
        }

        /// <summary>
        /// Direct resource lookup without the bracket fallback of GetResource, so a missing key
        /// gives null.
        /// </summary>
        public string GetString(String code)
        {
            return Resource.ResourceManager.GetString(code);
        }

        /// <summary>
        /// Date and time to hundredths of a second, followed by a tab. The tab sits inside the
        /// format string and is copied literally.
        /// </summary>
        public static string DatePrefix(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss.ff" + "\t"); 
        }

        /// <summary>
        /// Uses the current UTC time.
        /// </summary>
        public static String DatePrefix()
        {
            return DatePrefix(DateTime.UtcNow);
        }

    }
}
