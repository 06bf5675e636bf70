/*
 * Holds the Android app settings: the MiniProg connections plus lists of configuration, firmware
 * and history-event files, all empty and set to the MiniProg connection type on creation. The
 * class sits in a namespace nested inside one of the same name, so other files reach it as
 * Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid.
 */
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Models
{
    namespace VALNOTEC.Config.Two.Android.Models
    {
        public class AppConfigurationAndroid : AppConfigurationBase
        {
            public ICollection<MiniProgConnection> MiniProgConnections { get; set; }

            public List<ConfigurationFile> ConfigurationFiles { get; set; }
            public List<FirmwareFile> FirmwareFiles { get; set; }
            public List<HistoryEventsFile> HistoryEventsFiles { get; set; }

            public AppConfigurationAndroid()
            {
                ConnectionType = ConnectionType.MiniProg;

                MiniProgConnections = new List<MiniProgConnection>();

                ConfigurationFiles = new List<ConfigurationFile>();
                FirmwareFiles = new List<FirmwareFile>();
                HistoryEventsFiles = new List<HistoryEventsFile>();
            }
        }
    }
}
