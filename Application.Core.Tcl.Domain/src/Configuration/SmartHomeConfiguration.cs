/*
 * Holds a smart home configuration: rule and scene collections, which the constructor starts as
 * empty lists so callers can add to them at once, plus a Version string.
 */
using System;
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;
using Application.Core.Utils;
using Newtonsoft.Json;

namespace Application.Core.Tcl.Domain.Configuration
{
    public class SmartHomeConfiguration : ISmartHomeConfiguration
    {
        /// <summary>
        /// The constructor does not set the instance Version, which stays null until assigned;
        /// these static strings are not applied to it here.
        /// </summary>
        public static string CurrentVersion => "1.0.0";
        
        public static string DebugVersion => "0.0.0";

        public ICollection<IRule> Rules { get; set; }

        public ICollection<IScene> Scenes { get; set; }
        
        public string Version { get; set; }

        public SmartHomeConfiguration()
        {
            Rules = new List<IRule>();
            Scenes = new List<IScene>();
        }
    }
}
