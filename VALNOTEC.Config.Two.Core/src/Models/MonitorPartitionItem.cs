/*
 * Monitor list entry for one partition with the Home icon. State selects a color by the key
 * MonitorPartition plus the state name, and the zero-based Id is displayed one-based.
 */
using Application.Core.MvvmApp.Services;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Domain.Partitions;
using MvvmCross.ViewModels;
using System.Drawing;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Models
{
    public partial class MonitorPartitionItem : MvxViewModel, IListItem
    {
        private readonly IColorService _colorService;
        public MonitorPartitionItem(IColorService colorService)
        {
            _colorService = colorService;
            // Before any State arrives, the color is the disarmed entry.
            _stateColor = _colorService.GetColor("MonitorPartitionDisarmed");
        }
        public PartitionState State 
        {
            get { return _state; }
            set
            {
                // The color lookup runs on every assignment, even when the state is unchanged.
                SetProperty(ref _state, value, nameof(State));
                StateColor = _colorService.GetColor("MonitorPartition"+value);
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
                // Raised because DisplayedNumber is computed from Id. For example, Id 3 shows as
                // 4, and ToString gives the partition word, a space and 4.
                this.RaisePropertyChanged(() => DisplayedNumber);
            }
        }

        public string IconResourceName { get { return "Home"; } }

        public int DisplayedNumber => Id + 1;

        public override string ToString()
        {
            return Resource.Partition + " " + DisplayedNumber;
        }
        #region Private members

        private PartitionState _state;

        private Color _stateColor;

        private int _id;
        #endregion
    }
}
