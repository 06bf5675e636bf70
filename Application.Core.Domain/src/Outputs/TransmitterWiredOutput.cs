using Application.Core.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Domain.Outputs
{
	/// <summary>
	/// Выход передатчика.
	/// </summary>
    public class TransmitterWiredOutput:  ITransmitterWiredOutput
    {
		#region Implementation of IOutput

		public ushort Id { get; set; }
		/// <summary>
		/// Key is the partition id; true means the output belongs to that partition.
		/// </summary>
		public IDictionary<short, bool> Partitions { get; set; }

		#endregion Implementation of IOutput

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
	    public TransmitterWiredOutput()
	    {
		    // Both collections start empty because Equals reads Count from them without null
		    // checks.
		    Partitions = new Dictionary<short, bool>();
			ActiveOutputByInputStates = new List<ActiveOutputByInputStates>();
	    }
		#region Implementation of ITransmitterWiredOutput

		/// <summary>
		/// Время реакции (миллисекунды).
		/// </summary>
		public uint ReactionTime { get; set; }
		/// <summary>
		/// Оповещение о неуспешном тесте состояния Mobile Data Watchdog.
		/// </summary>
		public bool ActivateWhenMobileDataWatchdog { get; set; }
		/// <summary>
		/// Оповещение о неуспешном тесте состояния Mobile Network Watchdog.
		/// </summary>
	    public bool ActivateWhenMobileNetworkWatchdog { get; set; }
		/// <summary>
		/// Оповещение о неуспешном тесте состояния Ethernet Watchdog.
		/// </summary>
		public bool ActivateWhenEthernetWatchdog { get; set; }
		/// <summary>
		/// Оповещение о потере связи с сервером Datagram.
		/// </summary>
		public bool ActivateWhenNoConnectionToServer { get; set; }
		/// <summary>
		/// Оповещение об утрате GSM сигнала.
		/// </summary>
		public bool ActivateWhenNoGsmSignal { get; set; }
		/// <summary>
		/// Телефонный номер для оповещения.
		/// </summary>
		public string ActivatePhoneNumber { get; set; }

		/// <summary>
		/// Rules for activating the output depending on input state. Equals compares the rules by
		/// position with !=.
		/// </summary>
		public IList<ActiveOutputByInputStates> ActiveOutputByInputStates { get; set; }
		#endregion Implementation of ITransmitterWiredOutput

		#region Implementation of ICloneable

		/// <summary>
		/// Одинаковые ли объекты.
		/// </summary>
		/// <param name="obj">Объект для сравнения.</param>
		/// <returns>Признак - одинаковые ли объекты.</returns>
		public override bool Equals(object obj)
		{
			var other = obj as TransmitterWiredOutput;
			if (other == null)
			{
				return false;
			}

			// Disabled partitions (value false) are dropped before comparison, so they have no
			// effect on equality.
			var list1 = Partitions.Where(e => e.Value).ToList();
			var list2 = other.Partitions.Where(e => e.Value).ToList();
			if (list1.Count != list2.Count)
			{
				return false;
			}

			for (var i = 0; i < list1.Count; i++)
			{
				// Relies on both dictionaries enumerating their enabled keys in the same order.
				if (list1.ElementAt(i).Key != list2.ElementAt(i).Key)
				{
					return false;
				}
			}

			if (ActiveOutputByInputStates.Count != other.ActiveOutputByInputStates.Count)
			{
				return false;
			}
			for (int i = 0; i < ActiveOutputByInputStates.Count; i++)
			{
				// != here is whatever ActiveOutputByInputStates defines. Without an operator
				// overload it compares references.
				if (ActiveOutputByInputStates[i] != other.ActiveOutputByInputStates[i])
				{
					return false;
				}
			}

			if ((Id != other.Id) ||
				(ReactionTime != other.ReactionTime) ||
				(ActivateWhenEthernetWatchdog != other.ActivateWhenEthernetWatchdog) ||
				(ActivateWhenMobileDataWatchdog != other.ActivateWhenMobileDataWatchdog) ||
				(ActivateWhenMobileNetworkWatchdog != other.ActivateWhenMobileNetworkWatchdog) ||
				(ActivateWhenNoConnectionToServer != other.ActivateWhenNoConnectionToServer) ||
				(ActivateWhenNoGsmSignal != other.ActivateWhenNoGsmSignal) ||
				(ActivatePhoneNumber != other.ActivatePhoneNumber))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reference hash, which does not agree with the value-based Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public object Clone()
		{
			var other = this as ITransmitterWiredOutput;
			// New Dictionary and List containers are made, but the ActiveOutputByInputStates
			// elements are shared with the source.
			return new TransmitterWiredOutput
			{
				Id = other.Id,
				ReactionTime = other.ReactionTime,
				Partitions = new Dictionary<short, bool>(other.Partitions),
				ActivateWhenEthernetWatchdog = other.ActivateWhenEthernetWatchdog,
				ActivateWhenMobileNetworkWatchdog = other.ActivateWhenMobileNetworkWatchdog,
				ActivateWhenMobileDataWatchdog = other.ActivateWhenMobileDataWatchdog,
				ActivateWhenNoGsmSignal = other.ActivateWhenNoGsmSignal,
				ActivateWhenNoConnectionToServer = other.ActivateWhenNoConnectionToServer,
				ActivatePhoneNumber = other.ActivatePhoneNumber,
				ActiveOutputByInputStates = new List<ActiveOutputByInputStates>(other.ActiveOutputByInputStates),
			};
		}
		#endregion Implementation of ICloneable
	}
}
