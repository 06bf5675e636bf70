using System;
using System.Globalization;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Utils;

namespace Application.Core.Domain.Monitor
{
    /// <summary>
    /// One journal entry built from a decoded monitor event, with the display fields and the CSV
    /// line form used for the log file.
    /// </summary>
    public class LogEvent
    {
        /// <summary>
        /// Hundredths of a second only, so milliseconds below ten are lost on a CSV round trip,
        /// e.g. 12:30:05.347 is written as "12:30:05.34".
        /// </summary>
        public static readonly string TimeFormat = "HH:mm:ss.ff";
        public static readonly string DateFormat = "dd.MM.yyyy";


        public int Id { get; set; }

        /// <summary>
        /// Класс монтриоринга
        /// </summary>
        public MonitorEventClass EventClass { get; set; }

        public string Text { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Время из DateTime в формате для отображения
        /// </summary>
        public string Time
        {
            get { return DateTime.ToString(TimeFormat); }
        }

        /// <summary>
        /// Дата из DateTime в формате для отображения
        /// </summary>
        public string Date
        {
            get { return DateTime.ToString(DateFormat); }
        }

        public string DateTimeFormatted
        {
            get { return Date + "\n" + Time; }
        }

        /// <summary>
        /// Отображать на журнале мониторинга
        /// </summary>
        public bool ShowOnLog { get; set; }

        /// <summary>
        /// Сохранять в файл
        /// </summary>
        public bool SaveToFile { get; set; }

        /// <summary>
        /// Дата для группировки по примеру 23.01.2018
        /// </summary>
        public DateTime GroupDate { get; set; }

        public LogEventGroup Group { get; set; }

        /// <summary>
        /// Флаг, указывающий является ли событие начальным в группе
        /// </summary>
        public bool IsGroupStarter { get; set; }

        /// <summary>
        /// Путь к ресурсу с изображением события
        /// </summary>
        public string ImageResourceName { get; set; }

        /// <summary>
        /// Цвет сообщения события монитторинга, в виде HEX
        /// Все возможные цвета перечислены в Core/Core.Domain/Monitor/MonitorEventColor.tsv
        /// </summary>
        public string ImageColor { get; set; }

        public MonitorEventBase OriginalEvent { get; private set; }

        public LogEvent(DateTime dateTime, MonitorEventBase baseEvent)
        {
            // GroupDate keeps only the calendar day, so every event of the same day lands in an
            // equal group key.
            GroupDate = dateTime.Date;
            Group = new LogEventGroup(GroupDate);
            DateTime = dateTime;
            OriginalEvent = baseEvent;
        }

        /// <summary>
        /// Формат CSV:
        /// [DATE] - Дата
        /// [TIME] - Время
        /// [EVENT_TEXT] - Описание события
        /// [EVENT_CLASS] - Класс события
        /// [EVENT_CLASS_INT] - Класс события в числовом ввиде
        /// [EVENT_TYPE_INT] - Тип события в числовом ввиде
        /// [EVENT_NO_INT] - Номер события в числовом ввиде
        /// 
        /// [DATE],[TIME],[EVENT_CLASS],[EVENT_TEXT],[EVENT_CLASS_INT],[EVENT_TYPE_INT],[EVENT_NO_INT]
        /// </summary>
        public string ToStringCSV()
        {
            
            var eventWithType = OriginalEvent as IMonitorEventType;
            var eventWithNumber = OriginalEvent as IMonitorEventNumber;
            
            // Line breaks become the marker "\nl\" so that one entry stays on one CSV line;
            // FromStringCSV turns the marker back into "\r\n", so a bare "\n" comes back as
            // "\r\n".
            string text = this.Text.Replace("\r\n", "\\nl\\").Replace("\n", "\\nl\\");
            
            return string.Join(",", new[]
            {
                this.DateTime.ToShortDateString(),
                this.Time,
                Functions.EnumDescriptionToString(this.EventClass),
                Functions.EncloseInQuotations(text),
                ((int) this.EventClass).ToString(),
                eventWithType == null ? string.Empty : ((int)eventWithType.Type).ToString(),
                eventWithNumber == null ? string.Empty : eventWithNumber.Number.ToString()
            });
        }

        /// <summary>
        /// Returns null when the line has no quote. The text is taken between the first and last
        /// quote, so commas and doubled quotes inside it do not split the line.
        /// </summary>
        public static LogEvent FromStringCSV(string text, int id = 0)
        {
            char q = '"';
            int idx1 = text.IndexOf(q);
            int idx2 = text.LastIndexOf(q);

            if (idx1 == -1 || idx2 == -1)
            {
                return null;
            }

            // Cutting out the quoted text leaves the columns
            // date,time,class,,classInt,type,number. The quoted column becomes empty, which is why
            // the class number is at index 4.
            var dateAndOther = text.Substring(0, idx1) + text.Substring(idx2 + 1);
            var partsOfDateAndOther = dateAndOther.Split(',');
            // Parse and ParseExact throw on a bad date or time, and int.Parse throws on a bad
            // class number; only a missing quote gives null.
            DateTime date = DateTime.Parse(partsOfDateAndOther[0]);
            DateTime time = DateTime.ParseExact(partsOfDateAndOther[1], TimeFormat, CultureInfo.InvariantCulture);

            //Складываем дату и время
            DateTime dateTimeEvent = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
			
			string eventText = text.Substring(idx1 + 1, idx2 - idx1 - 1);
            // Undoes CSV quote doubling, e.g. He said ""ok"" becomes He said "ok".
            eventText = eventText.Replace(string.Format("{0}{0}", q), string.Format("{0}", q));
            eventText = eventText.Replace("\\nl\\", "\r\n");

            //Парсим класс события
            var eventClass = (MonitorEventClass)int.Parse(partsOfDateAndOther[4]);
	        // The event is rebuilt from an empty EventFrame, so only its class defaults such as
	        // icon, colour and flags are meaningful, not its data.
	        var eventBaseInstance = GetMonitorEventFromClass(eventClass);

            //Создаем событие
            return new LogEvent(dateTimeEvent, eventBaseInstance)
                {
                    Id = id, //Номер, т.е. порядок загрузки
                    Text = eventText, //Собственно описание события
                    ShowOnLog = eventBaseInstance.ShowOnLog, //Показывать в логе мониторинга?
                    SaveToFile = eventBaseInstance.SaveToFile, //Сохранять в файл?
                    EventClass = eventClass, //Класс события
                    ImageResourceName = eventBaseInstance.ImageResourceName, //Картинка события
                    ImageColor = eventBaseInstance.ImageColor //Цвет сообщения события
                };
        }

        public override string ToString()
        {
            return DateTime.ToString() + "\t" + Functions.EnumDescriptionToString(this.EventClass) + "\t" + this.Text;
        }

        /// <summary>
        /// Makes a default instance for each class. Any class not listed, including new enum
        /// members, falls back to UnknownMonitorEvent.
        /// </summary>
        public static MonitorEventBase GetMonitorEventFromClass(MonitorEventClass eventClass)
        {
            switch (eventClass)
            {
                case MonitorEventClass.Event: return new EventMonitorEvent(new EventFrame());
                case MonitorEventClass.DebugString: return new DebugStringMonitorEvent(new EventFrame());
                case MonitorEventClass.String: return new StringMonitorEvent(new EventFrame());
                case MonitorEventClass.ReportGprs: return new ReportGPRSMonitorEvent(new EventFrame());
	            case MonitorEventClass.ReportSms: return new ReportSMSMonitorEvent(new EventFrame());
	            case MonitorEventClass.Communication: return new CommunicationMonitorEvent(new EventFrame());
                case MonitorEventClass.Sms: return new SmsMonitorEvent(new EventFrame());
                case MonitorEventClass.Gprs: return new GprsMonitorEvent(new EventFrame());
                case MonitorEventClass.CmdArgs: return new CmdArgsMonitorEvent(new EventFrame());
                case MonitorEventClass.ModemResponse: return new ModemResponseMonitorEvent(new EventFrame());
                case MonitorEventClass.State: return new StateMonitorEvent(new EventFrame());
                case MonitorEventClass.Desc: return new DescMonitorEvent(new EventFrame());
				
				//Переданное устройству по любому каналу связи событие от устройства беспроводного оборудования
				case MonitorEventClass.WirelessInputEvent: return new EventWirelessInputEvent(new EventFrame());

		        case MonitorEventClass.ReportEth: return new ReportETHMonitorEvent(new EventFrame());
		        case MonitorEventClass.Eth: return new ETHMonitorEvent(new EventFrame());

		        case MonitorEventClass.ReportWifi: return new ReportWIFIMonitorEvent(new EventFrame());
		        case MonitorEventClass.WiFi: return new WifiMonitorEvent(new EventFrame());

				default: return new UnknownMonitorEvent(new EventFrame());
            }
        }
    }
}
