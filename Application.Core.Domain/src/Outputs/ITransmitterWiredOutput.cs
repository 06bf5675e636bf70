using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Outputs
{
    /// <summary>
    /// Conditions under which a wired transmitter output is switched on.
    /// </summary>
    public interface ITransmitterWiredOutput : IOutput, ICloneable
    {
        /// <summary>
        /// The reaction time is given in milliseconds.
        /// </summary>
        uint ReactionTime { get; set; }                                //msec
        bool ActivateWhenMobileDataWatchdog { get; set; }              //Mobile data Watchdog in active state
        bool ActivateWhenMobileNetworkWatchdog { get; set; }           //Mobile network Watchdog in active state
        bool ActivateWhenEthernetWatchdog { get; set; }                //Ethernet Watchdog in active state
        bool ActivateWhenNoConnectionToServer { get; set; }            //Connection To Alarm Monitoring Server failure
        bool ActivateWhenNoGsmSignal { get; set; }                     //GSM (Cellular) Signal Test failure
        string ActivatePhoneNumber { get; set; }                       //phone number to call in case of no response for defined time
        /// <summary>
        /// One state for each input, saying when the output follows it.
        /// </summary>
        IList<ActiveOutputByInputStates> ActiveOutputByInputStates { get; set; }
    }
}
