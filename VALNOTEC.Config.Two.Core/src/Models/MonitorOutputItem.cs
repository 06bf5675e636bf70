/*
 * Monitor list entry for one output. Its state picks a color from IColorService by the key
 * MonitorOutput plus the state name, and its zero-based Id is shown one-based.
 */
using Application.Core.MvvmApp.Services;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Domain.Outputs;
using MvvmCross.ViewModels;
using System.Drawing;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public partial class MonitorOutputItem : MvxViewModel, IListItem
    {
        private readonly IColorService _colorService;
        public MonitorOutputItem(IColorService colorService)
        {
            _colorService = colorService;
            // Until State is first assigned, the color is the MonitorOutputOff entry.
            _stateColor = _colorService.GetColor("MonitorOutputOff");
        }

        public OutputState State
        {
            get { return _state; }
            set
            {
                SetProperty(ref _state, value, nameof(State));

                // The lookup runs on every assignment, even when the state is unchanged.
                StateColor = _colorService.GetColor("MonitorOutput"+value);
            }
        }

        public Color StateColor
        {
            get { return _stateColor; }
            set { SetProperty(ref _stateColor, value, nameof(StateColor)); }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value, nameof(Id));
                // DisplayedNumber is derived from Id, so it is raised here. For example, Id 0
                // displays as 1, and ToString yields the output word, the Out prefix and 1.
                this.RaisePropertyChanged(() => DisplayedNumber);
            }
        }

        public string IconResourceName => "Out";

        public int DisplayedNumber => Id+1;

        public override string ToString()
        {
            return $"{Resource.Output} {Resource.Out}{DisplayedNumber}";
        }

        #region Private members

        private OutputState _state;

        private Color _stateColor;

        private int _id;
        #endregion
    }
}
