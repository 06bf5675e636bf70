/*
 * Presents a rule as a bindable object: Name and DisplayName share one backing field, and each
 * setter raises change notification for the other, so views bound to either stay in step.
 */
using System;
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Tcl.Domain.Scenes;
using MvvmCross.ViewModels;
using Action = Application.Core.Tcl.Domain.Actions.Action;

namespace VALNOTEC.Config.Two.Core.ObservableDevice
{
    public class SmartHomeRuleObservable : MvxNotifyPropertyChanged, IRule
    {

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged(() => DisplayName);
            }
        }

        /// <summary>
        /// Returns the stored name, or the localized NewRule text when the name is null or empty;
        /// for example, a rule with Name "" shows NewRule while Name itself stays "".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!String.IsNullOrEmpty(_name))
                {
                    return _name;
                }
                else
                {
                    return Application.Core.Resources.Resource.NewRule;
                }
            }
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Computed on each read; GetIconResourceName always returns "CalendarText", so every rule
        /// shows the same icon.
        /// </summary>
        public string IconResourceName
        {
            get { return GetIconResourceName(); }
        }

        private ICollection<Event> _events;
        public ICollection<Event> Events
        {
            get { return _events; }
            set { SetProperty(ref _events, value); }
        }

        private ICollection<Action> _actions;
        public ICollection<Action> Actions
        {
            get { return _actions; }
            set { SetProperty(ref _actions, value); }
        }

        private ICollection<Scene> _scenes;
        public ICollection<Scene> Scenes
        {
            get { return _scenes; }
            set { SetProperty(ref _scenes, value); }
        }

        /// <summary>
        /// Starts a new rule named with the NewRule text, which DisplayName would show anyway for
        /// an empty name.
        /// </summary>
        public SmartHomeRuleObservable()
        {
            Name = Application.Core.Resources.Resource.NewRule;
        }

        /// <summary>
        /// The name goes through the Name setter, which also raises DisplayName; the three
        /// collections are assigned from the rule rather than rebuilt here. rule must not be null.
        /// </summary>
        public SmartHomeRuleObservable(IRule rule)
        {
            Name = rule.Name;
            Events = rule.Events;
            Actions = rule.Actions;
            Scenes = rule.Scenes;
        }

        private string GetIconResourceName()
        {
            string icon = string.Empty;
            icon = "CalendarText";
            return icon;
        }
    }
}
