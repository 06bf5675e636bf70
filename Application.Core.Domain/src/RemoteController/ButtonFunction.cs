using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Domain.RemoteController
{
	/// <summary>
	/// Функция которую может выполнять кнопка.
	/// </summary>
    public class ButtonFunction : UniversalValuesList
    {
        #region Public fields

        /// <summary>
        /// Действие.
        /// </summary> 
        public static UniversalValue Nop = new UniversalValue(0, Resource.None);

		/// <summary>
		///  Постановка на охрану.
		/// </summary>
        public static UniversalValue Arm = new UniversalValue(1, Resource.Arm);

		/// <summary>
		/// Снятие с охраны.
		/// </summary>
        public static UniversalValue Disarm = new UniversalValue(2, Resource.Disarm);

		/// <summary>
		/// Тревога.
		/// </summary>
        public static UniversalValue Alarm = new UniversalValue(3, Resource.Alarm);

		/// <summary>
		/// Тихая тревога.
		/// </summary>
        public static UniversalValue SilentAlarm = new UniversalValue(4, Resource.MonitorEventEvent_KEYPAD_ALARM_SILENT);

		/// <summary>
		/// Включить выход 1. 
		/// </summary>
        public static UniversalValue Out1On = new UniversalValue(5, Resource.ButtonOutOnTemplate, 1, nameof(Out1On));

		/// <summary>
		/// Включить выход 2.
		/// </summary>
        public static UniversalValue Out2On = new UniversalValue(6, Resource.ButtonOutOnTemplate, 2, nameof(Out2On));

		/// <summary>
		/// Включить выход 3.
		/// </summary>
        public static UniversalValue Out3On = new UniversalValue(7, Resource.ButtonOutOnTemplate, 3, nameof(Out3On));

		/// <summary>
		/// Включить выход 4.
		/// </summary>
        public static UniversalValue Out4On = new UniversalValue(14, Resource.ButtonOutOnTemplate, 4, nameof(Out4On));

		/// <summary>
		/// Выключить выход 1.
		/// </summary>
        public static UniversalValue Out1Off = new UniversalValue(8, Resource.ButtonOutOffTemplate, 1, nameof(Out1Off));

		/// <summary>
		/// Выключить выход 2.
		/// </summary>
        public static UniversalValue Out2Off = new UniversalValue(9, Resource.ButtonOutOffTemplate, 2, nameof(Out2Off));

		/// <summary>
		/// Выключить выход 3.
		/// </summary>
        public static UniversalValue Out3Off = new UniversalValue(10, Resource.ButtonOutOffTemplate, 3, nameof(Out3Off));

		/// <summary>
		/// Выключить выход 4.
		/// </summary>
        public static UniversalValue Out4Off = new UniversalValue(34, Resource.ButtonOutOffTemplate, 4, nameof(Out4Off));

		/// <summary>
		/// Медицинская тревога.
		/// </summary>
        public static UniversalValue Medic = new UniversalValue(11, Resource.Medic);

		/// <summary>
		/// Постановка на охрану.
		/// </summary>
        public static UniversalValue ArmInFullMode = new UniversalValue(12, Resource.ArmInFullMode);

		/// <summary>
		/// Постановка на охрану без задержки.
		/// </summary>
        public static UniversalValue ArmImmediately = new UniversalValue(12, Resource.ArmImmediately);

		/// <summary>
		/// Постановка на охрану в режиме "Сон".
		/// </summary>
        public static UniversalValue ArmInSleepMode = new UniversalValue(47, Resource.ArmInSleepMode);

		/// <summary>
		/// Постановка на охрану в режиме "Частично".
		/// </summary>
        public static UniversalValue ArmInStayMode = new UniversalValue(48, Resource.ArmInStayMode);
		#endregion
		/// <summary>
		/// Действие по умолчанию.
		/// </summary>
		public static UniversalValue DefaultValue => Nop;
	}
}
