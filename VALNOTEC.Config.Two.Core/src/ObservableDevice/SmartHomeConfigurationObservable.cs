/*
 * Holds a smart home configuration's rules and scenes in observable collections, so additions made
 * while building the device model raise change notifications.
 */
using Application.Core.Tcl.Domain.Configuration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public class SmartHomeConfigurationObservable : ISmartHomeConfiguration
    {
        public ICollection<IRule> Rules { get; set; }
        public ICollection<IScene> Scenes { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Version is not set here and stays null until assigned.
        /// </summary>
        public SmartHomeConfigurationObservable()
        {
            Rules = new ObservableCollection<IRule>();
            Scenes = new ObservableCollection<IScene>();
        }
    }
}
