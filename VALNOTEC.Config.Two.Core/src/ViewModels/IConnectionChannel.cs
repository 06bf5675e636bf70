using Application.Core.Domain.Monitoring;
namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// Transmitter connection channel interface
	/// </summary>
	public interface IConnectionChannel
	{
		/// <summary>
		/// Controls whether this channel page appears.
		/// </summary>
		bool IsShown { get; set; }
		/// <summary>
		/// Identifies which monitoring channel this view model configures.
		/// </summary>
		ChannelType ChannelType { get; }
	}
}
