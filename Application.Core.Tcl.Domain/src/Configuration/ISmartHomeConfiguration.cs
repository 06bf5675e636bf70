/*
 * Shape of a smart-home configuration: a version string plus settable collections of rules and
 * scenes.
 */
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;

namespace Application.Core.Tcl.Domain.Configuration
{
    public interface ISmartHomeConfiguration
    {
        string Version { get; set; }
        ICollection<IRule> Rules { get; set; }
        ICollection<IScene> Scenes { get; set; }
    }
}
