/*
 * Shows every scene of the smart home configuration as a checkable item, pre-checks the scenes
 * already chosen, and returns the checked items when saved. Prepare fills the list and SaveCommand
 * reads it, so Prepare must run first.
 */
namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Application.Core.MvvmApp.ViewModels;
    using Application.Core.Resources;
    using Application.Core.Tcl.Domain.Scenes;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Application.Core.DataContext;
    using Application.Core.MvvmApp.Models.ListModels;
    using Application.Core.MvvmApp.Models.ListModels.Wrappers;
    using Application.Core.Utils.Attributes;
    using MvvmCross.Core;
    using MvvmCross.Localization;

    public class SmartHomeAddSceneViewModel : BaseDialogViewModel<ObservableCollection<IScene>, ICollection<CheckableObjectWrapper>>
    {
        #region Fildes

        private ICollection<CheckableObjectWrapper> _scenes;
        private readonly IDataContext _context;

        #endregion

        #region Properties

        public override string Title => Resource.Scenes;

        public ICollection<CheckableObjectWrapper> Scenes
        {
            get => _scenes;
            set => SetProperty(ref _scenes, value);
        }
        #endregion
        #region Constructors

        public SmartHomeAddSceneViewModel(IDataContext context)
        {
            _context = context;
            Scenes = new ObservableCollection<CheckableObjectWrapper>();
        }

        #endregion
        #region Commands
        public async void SaveCommand()
        {
            // The result is the checked wrappers themselves, not the scenes inside them, and
            // unchecked wrappers are left out.
            var selectedScenes = Scenes.Where(e => e.IsSelected).ToList();
            await CloseCommand(selectedScenes);
        }

        #endregion

        #region Public methods
        public override void Prepare(ObservableCollection<IScene> selectedScenes)
        {
            foreach (var item in _context.TalrolorObservableDevice.SmartHomeConfiguration.Scenes)
            {
                var wrapper = new CheckableObjectWrapper(item);
                Scenes.Add(wrapper);
            }

            // Matching uses Equals against each wrapper's Content. A previously chosen scene that
            // is no longer in the configuration finds no wrapper and is ignored.
            foreach (var scene in selectedScenes)
            {
                var item = Scenes.FirstOrDefault(e => e.Content.Equals(scene));
                if (item != null) item.IsSelected = true;
            }

            // The adds already notify through the collection, and this raises the property itself
            // so bindings read it again.
            RaisePropertyChanged(() => Scenes);
        }

        #endregion
    }
}
