/*
 * Observable scene model holding a name and a sequence of actions. The parameterless constructor
 * starts with the new-scene name and an empty observable collection. The copying constructor takes
 * the scene's action sequence by reference.
 */
using System;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Scenes;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Action = Application.Core.Tcl.Domain.Actions.Action;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartHomeSceneObservable : MvxNotifyPropertyChanged, IScene
    {
        #region Properties

        #region Private fields

        private string _name;

        private IEnumerable<Action> _actions;

        #endregion

        #region Public properties

        public string Name
        {
            // A null or empty stored name reads back as Resource.NewScene, while a whitespace-only
            // name is returned as stored.
            get => !string.IsNullOrEmpty(_name) ? _name : Resource.NewScene;
            set => SetProperty(ref _name, value);
        }

        public IEnumerable<Action> Actions
        {
            get => _actions;
            set => SetProperty(ref _actions, value);
        }

        /// <summary>
        /// Every scene uses the same fixed icon.
        /// </summary>
        public string IconResourceName => "MovieOpenOutline";

        #endregion

        #endregion

        #region Constructors

        public SmartHomeSceneObservable()
        {
            // Default properties...
            Name = Resource.NewScene;
            Actions = new ObservableCollection<Action>();
        }

        public SmartHomeSceneObservable(IScene scene)
        {
            Actions = scene.Actions;
            Name = scene.Name;
        }

        #endregion

    }
}
