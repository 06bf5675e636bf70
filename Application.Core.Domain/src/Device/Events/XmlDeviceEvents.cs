/*
 * Loads a device's event catalogue from XML text and shapes it for one device. Deserialize lets
 * XmlSerializer fill the four serialized lists, then walks every events list. It indexes each
 * event class and drops event types whose Device or DeviceExclude filters reject the device's type
 * name. It resolves named detail lists through mergeDetails, sizes event counts from the device's
 * counts through GetCaps, and attaches extra-data schemes. Last, it copies the key/value settings
 * into the dictionary that GetSetting reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using NLog;
using Application.Core.Domain.Monitor;
using XmlEventsSettings = Application.Core.Domain.Monitor.XmlEventsSettings;

namespace Application.Core.Domain.Device.Events
{
    public class XmlDeviceEvents
    {
        [XmlArray("SettingsList")]
        [XmlArrayItem(typeof(XmlEventsSettings.Setting), ElementName = "Setting")]
        public List<XmlEventsSettings.Setting> SettingsList { get; set; }

        [XmlArray("EventsLists")]
        [XmlArrayItem(typeof(XmlEventsSettings.EventsList), ElementName = "EventsList")]
        public List<XmlEventsSettings.EventsList> EventsLists { get; set; }

        [XmlArray("EventDetailsLists")]
        [XmlArrayItem(typeof(XmlEventsSettings.EventDetailsList), ElementName = "EventDetailsList")]
        public List<XmlEventsSettings.EventDetailsList> EventDetailsLists { get; set; }

        [XmlArray("ExtraDataSchemes")]
        [XmlArrayItem(typeof(XmlEventsSettings.ExtraDataScheme), ElementName = "ExtraDataScheme")]
        public List<XmlEventsSettings.ExtraDataScheme> ExtraDataSchemes { get; set; }

        /// <summary>
        /// Maps each event class to the position of its events list in EventsLists. Only
        /// Deserialize fills it. A class declared through UseEventClass shares the index of the
        /// class it names.
        /// </summary>
        [XmlIgnore]
        public Dictionary<MonitorEventClass, int> EventClassIndex;

        /// <summary>
        /// Deserialize builds this from SettingsList. Empty or null keys are skipped, null values
        /// are stored as empty strings, and a later duplicate key overwrites an earlier one.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> Settings { get; set; }

        [XmlIgnore]
        private Logger _logger;

        public XmlDeviceEvents()
        {
            Initialize();

            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Resets all six collections to empty. Deserialize calls this before reading, and it is
        /// the only place EventClassIndex and Settings are cleared, so a second Deserialize keeps
        /// no entries from the first.
        /// </summary>
        private void Initialize()
        {
            EventsLists = new List<XmlEventsSettings.EventsList>();
            EventClassIndex = new Dictionary<MonitorEventClass, int>();
            EventDetailsLists = new List<XmlEventsSettings.EventDetailsList>();
            ExtraDataSchemes = new List<XmlEventsSettings.ExtraDataScheme>();
            SettingsList = new List<XmlEventsSettings.Setting>();
            Settings = new Dictionary<string, string>();
        }

        /// <summary>
        /// Merges two detail lists by Number into a new ascending list. Both inputs are sorted into
        /// copies and walked with one cursor each, and the smaller number is taken first. On equal
        /// numbers the add-list entry replaces the base entry, or removes it when its Delete flag
        /// is set. Example: base numbers 1, 2, 4 and add numbers 2 (Delete), 3, 5 give 1, 3, 4, 5.
        /// The input lists keep their order, but the result holds the same detail objects.
        /// </summary>
        private List<XmlEventsSettings.EventDetail> mergeDetails(List<XmlEventsSettings.EventDetail> baseList0, List<XmlEventsSettings.EventDetail> addList0)
        {
            List<XmlEventsSettings.EventDetail> baseList = baseList0.OrderBy(x => x.Number).ToList();
            List<XmlEventsSettings.EventDetail> addList = addList0.OrderBy(x => x.Number).ToList();
            List<XmlEventsSettings.EventDetail> resultList = new List<XmlEventsSettings.EventDetail>();

            //	Мердж могло бы обойтись и без сортировок, если бы оба массива были отсортированны при чтении из файла, а не в конструкторе.
            //	Но из-за того, что новое событие может описывать номера, которых не было в базовом - нужно сортировать.
            //	Учитывается, что номера в разделе <EventDetail> обоих списков не могут повторяться.

            int counter0 = 0;
            int counter1 = 0;


            bool doIt = true; //не использовать break;
            while (doIt)
            {
                bool a = counter0 < baseList.Count;
                bool b = counter1 < addList.Count;
                if (a || b)
                {
                    if (!a)
                    {
                        resultList.Add(addList[counter1]);
                        counter1++;
                    }
                    else if (!b)
                    {
                        resultList.Add(baseList[counter0]);
                        counter0++;
                    }
                    else
                    {
                        if (baseList[counter0].Number < addList[counter1].Number)
                        {
                            resultList.Add(baseList[counter0]);
                            counter0++;
                        }
                        else if (baseList[counter0].Number > addList[counter1].Number)
                        {
                            resultList.Add(addList[counter1]);
                            counter1++;
                        }
                        else
                        {
                            // A Delete entry whose number is absent from the base list is copied
                            // like any other entry by the branches above.
                            if (!addList[counter1].Delete) resultList.Add(addList[counter1]);
                            counter0++;
                            counter1++;
                        }
                    }
                }
                else
                {
                    doIt = false;
                }
            }
            return resultList;
        }

        /// <summary>
        /// Returns the device count chosen by the selector, for example 7 wired inputs for
        /// InputCount on a TALROLOR200N. A selector value with no case here keeps the starting
        /// result of 1. RemoteDeviceCaps reads WirelessInputsDetectorsPircam, not WirelessInputs.
        /// </summary>
        private int GetCaps(XmlEventsSettings.CapsSelect select, DeviceCounts counts)
        {
            int result = 1;
            switch (select)
            {
                case XmlEventsSettings.CapsSelect.InputCount:
                    result = counts.WiredInputs;
                    break;
                case XmlEventsSettings.CapsSelect.OutputCount:
                    result = counts.WiredOutputs;
                    break;
                case XmlEventsSettings.CapsSelect.PartitionCount:
                    result = counts.Partitions;
                    break;
                case XmlEventsSettings.CapsSelect.RemoteDeviceCaps:
                    result = counts.WirelessInputsDetectorsPircam;
                    break;
                case XmlEventsSettings.CapsSelect.WirelessOutputCount:
                    result = counts.WirelessOutputs;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The device supplies the type name used by the per-type filters and the counts used for
        /// capacity-based event counts. Event types and extra-data schemes from the read data are
        /// changed in place.
        /// </summary>
        public void Deserialize(string text, IDevice device)
        {
            var s = new XmlSerializer(typeof(XmlDeviceEvents));
            var DeviceType = device.Type;
            // This is the enum name, such as TALROLOR200NB. It is compared exactly with each
            // comma-separated entry of Device and DeviceExclude.
            var dt = DeviceType.ToString();

            using (var reader = new StringReader(text))
            {
                Initialize();

                // If reading throws, this fresh instance remains: the error with any inner message
                // is logged and its empty lists are copied below. The loops then do nothing, and
                // only the default resource prefix is set.
                XmlDeviceEvents events = new XmlDeviceEvents();
                try
                {
                    events = s.Deserialize(reader) as XmlDeviceEvents;
                }
                catch (Exception e)
                {
                    string error = "Cannot load events: " + e.Message;
                    if (e.InnerException != null) error += " (" + e.InnerException.Message + ")";

                    _logger.Error(error);
                }

                SettingsList = events.SettingsList;
                EventsLists = events.EventsLists;
                EventDetailsLists = events.EventDetailsLists;
                ExtraDataSchemes = events.ExtraDataSchemes;

                for (int cnt = 0; cnt < EventsLists.Count; cnt++)
                {
                    var eventsList = EventsLists[cnt];

                    var eventClass = eventsList.Class;
                    // A list with UseEventClass reuses the index of the named class and is not
                    // filtered. The named class must be an already indexed MonitorEventClass name.
                    // Otherwise Enum.Parse or the dictionary lookup throws, the exception is
                    // discarded, and this class gets no index entry.
                    if (eventsList.UseEventClass != null)
                    {
                        MonitorEventClass eventClassReal;
                        try
                        {
                            eventClassReal = (MonitorEventClass)Enum.Parse(typeof(MonitorEventClass), eventsList.UseEventClass);
                            EventClassIndex[eventClass] = EventClassIndex[eventClassReal];
                        }
                        catch (Exception e)
                        { }
                        continue;
                    }
                    else
                        EventClassIndex[eventClass] = cnt;

                    var scountNodes = EventsLists[cnt].EventTypes;
                    var scountNodesFiltered = new List<XmlEventsSettings.EventType>();

                    for (int cnt2 = 0; cnt2 < scountNodes.Count; cnt2++)
                    {
                        var scountNode = scountNodes[cnt2];
                        // This is the same object as scountNode, because the list-indexer
                        // assignments below require EventType to be a class. Changes through
                        // either name edit the read event type.
                        var scountNodeFiltered = scountNode;

                        // A type is kept by default. A Device list keeps it only when dt appears
                        // there, and a DeviceExclude list then drops it when dt appears there.
                        // Example: Device "TALROLOR200NB,TALROLOR230NWB" with dt TALROLOR200N
                        // drops the type. Entries are not trimmed, so a space after a comma
                        // prevents a match.
                        var Filtered = true;

                        if (scountNode.Device != null)
                        {
                            Filtered = false;
                            var DevicesShown = scountNode.Device.Split(',');
                            foreach (var DeviceShown in DevicesShown)
                            {
                                if (DeviceShown == dt) { Filtered = true; break; }
                            }
                        }
                        if (Filtered && scountNode.DeviceExclude != null)
                        {
                            var DevicesHidden = scountNode.DeviceExclude.Split(',');
                            foreach (var DeviceHidden in DevicesHidden)
                            {
                                if (DeviceHidden == dt) { Filtered = false; break; }
                            }
                        }

                        if (Filtered)
                        {
                            if (scountNode.UseEventDetails != null)
                            {

                                // Detail lists are matched by exact Name. An unknown name leaves
                                // the type's own details and count as read.
                                var eventDetailsList = EventDetailsLists.Find(x => (x.Name == scountNode.UseEventDetails));

                                if (eventDetailsList != null)
                                {
                                    if (scountNode.EventCount == 0) EventsLists[cnt].EventTypes[cnt2].EventCount = eventDetailsList.EventDetails.Count;

                                    var eventDetails = eventDetailsList.EventDetails;
                                    if (scountNodes[cnt2].EventDetails.Count > 0)
                                    {
                                        // The merged result is this type's own; the shared named
                                        // list stays as read for later event types using the name.
                                        eventDetails = mergeDetails(eventDetailsList.EventDetails, scountNodes[cnt2].EventDetails);

                                        EventsLists[cnt].EventTypes[cnt2].EventCount = eventDetails.Count;
                                    }

                                    scountNodeFiltered.EventDetails = eventDetails;
                                }
                            }

                            if (Enum.IsDefined(typeof(XmlEventsSettings.CapsSelect), scountNode.CapsCount))
                            {
                                scountNodeFiltered.EventCount = GetCaps(scountNode.CapsCount, device.Counts);
                            }

                            // Every kept type ends with at least one event. For example,
                            // WirelessOutputCount on a TALROLOR200NW gets 0 from GetCaps and
                            // becomes 1 here.
                            if (scountNodeFiltered.EventCount == 0) scountNodeFiltered.EventCount = 1;

                            // The list's ExtraData is the default scheme name, and a non-null
                            // ExtraData on the type overrides it even when empty. An empty name,
                            // an empty scheme list or an unknown scheme clears the type's
                            // ExtraData.
                            var extraDataSchemeName = "";
                            if (!string.IsNullOrEmpty(EventsLists[cnt].ExtraData))
                            {
                                extraDataSchemeName = EventsLists[cnt].ExtraData;
                            }

                            if (scountNode.ExtraData != null) extraDataSchemeName = scountNode.ExtraData;

                            if (extraDataSchemeName != "" && ExtraDataSchemes.Count > 0)
                            {
                                var extraDataScheme = ExtraDataSchemes.Find(x => (x.Name == extraDataSchemeName));

                                if (extraDataScheme != null)
                                {
                                    scountNode.ExtraData = extraDataSchemeName;


                                    for (int cnt2a = 0; cnt2a < extraDataScheme.ExtraDataList.Count; cnt2a++)
                                    {
                                        var ExtraData = extraDataScheme.ExtraDataList[cnt2a];

                                        if (ExtraData.UseEventDetails != null)
                                        {

                                            // The merged result is written back into the shared
                                            // named list, so each use changes the named list for
                                            // all later users.
                                            var eventDetailsList = EventDetailsLists.Find(x => (x.Name == ExtraData.UseEventDetails));

                                            if (eventDetailsList != null)
                                            {
                                                if (ExtraData.EventDetails.Count > 0)
                                                {
                                                    eventDetailsList.EventDetails = mergeDetails(eventDetailsList.EventDetails, ExtraData.EventDetails);
                                                }

                                                extraDataScheme.ExtraDataList[cnt2a].EventDetails = eventDetailsList.EventDetails;
                                            }

                                            if (eventDetailsList != null) ExtraData.EventDetails = eventDetailsList.EventDetails;
                                        }

                                        // Each scheme entry is appended to the type's own
                                        // ExtraDataScheme, which must already exist. The name,
                                        // pattern and join are copied again on every pass.
                                        scountNodeFiltered.ExtraDataScheme.Name = extraDataScheme.Name;
                                        scountNodeFiltered.ExtraDataScheme.Pattern = extraDataScheme.Pattern;
                                        scountNodeFiltered.ExtraDataScheme.Join = extraDataScheme.Join;
                                        scountNodeFiltered.ExtraDataScheme.ExtraDataList.Add(ExtraData);
                                    }

                                }
                                else
                                {
                                    scountNodeFiltered.ExtraData = null;
                                }
                            }
                            else
                            {
                                scountNodeFiltered.ExtraData = null;
                            }

                            scountNodesFiltered.Add(scountNodeFiltered);
                        }
                    }
                    EventsLists[cnt].EventTypes = scountNodesFiltered;
                }

                if (SettingsList.Count > 0)
                {
                    for (int cnt = 0; cnt < SettingsList.Count; cnt++)
                    {
                        var key = SettingsList[cnt].Key;
                        var value = SettingsList[cnt].Value;
                        if (key != null && key != "")
                        {
                            Settings[key] = (value != null) ? value : "";
                        }
                    }
                }

                // When no non-empty ResourceCategoryPrefix was read, the default is stored, so
                // after Deserialize GetSetting returns a non-empty value for that key.
                string resourcePath = null;
                Settings.TryGetValue("ResourceCategoryPrefix", out resourcePath);

                if (string.IsNullOrEmpty(resourcePath))
                {
                    Settings["ResourceCategoryPrefix"] = "MonitorEvent_Category_";
                }
            }
        }

        /// <summary>
        /// Unknown keys give an empty string, and so does a key that the XML gave a null value.
        /// </summary>
        public string GetSetting(string key)
        {
            if (!Settings.ContainsKey(key)) return "";
            return Settings[key];
        }
    }
}
