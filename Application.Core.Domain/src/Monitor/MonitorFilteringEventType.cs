using System;

namespace Application.Core.Domain.Monitor
{
	/// <summary>
	/// Filter entry for one event class; any change to IsSelected triggers FilteringChanged.
	/// </summary>
	public class MonitorFilteringEventType
	{
		public Action FilteringChanged { get; set; }
		
		private bool _isSelected;

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				// Fires on every assignment, even when the value is unchanged.
				FilteringChanged?.Invoke();
			} 
		}

		public MonitorEventClass EventClass { get; set; }

		/// <summary>
		/// Путь к ресурсу с изображением события
		/// </summary>
		public string ImageResourceName { get; set; }
		
		/// <summary>
		/// Цвет сообщения события монитторинга, в виде HEX
		/// Все возможные цвета перечислены в Core/Core.Domain/Monitor/MonitorEventColor.tsv
		/// </summary>
		public string ImageColor { get; set; }
	}
}
