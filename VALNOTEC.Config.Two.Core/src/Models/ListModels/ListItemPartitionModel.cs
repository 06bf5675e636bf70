/*
 * View state for one partition marker. A flag chooses between a transparent fill and a color
 * looked up by resource key, while the outline always uses that key's color.
 */
using Application.Core.MvvmApp.Services;
using MvvmCross;
using MvvmCross.ViewModels;
using System.Drawing;

namespace VALNOTEC.Config.Two.Core.Models.ListModels
{
    public partial class ListItemPartitionModel : MvxNotifyPropertyChanged
    {
        private readonly IColorService _colorService;
        private bool _isSet;
        private readonly Color TransparentColor = Color.FromArgb(0, 0, 0, 0);
        private readonly string _usedColor;

        public ListItemPartitionModel()
        {
            // Every constructor chains here, so the default key and the IoC-resolved color service
            // exist before IsSet is assigned; the three-argument form then replaces the key.
            _usedColor = "ListItemLineLowerPartitions";
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        public ListItemPartitionModel(bool isSet) : this()
        {
            IsSet = isSet;
        }

        public ListItemPartitionModel(bool isSet, string resourceColor) : this(isSet)
        {
            _usedColor = resourceColor;
        }

        #region Properties

        public bool IsSet
        {
            get { return _isSet; }
            set
            {
                // FillColor depends on IsSet, so its change is raised only when the flag actually
                // changed.
                if (SetProperty(ref _isSet, value, nameof(IsSet)))
                {
                    RaisePropertyChanged(nameof(FillColor));
                }
            }
        }

        public Color FillColor
        {
            get
            {
                // An unset partition gets a fully transparent fill (alpha 0), which leaves only
                // StrokeColor visible.
                if (!IsSet)
                {
                    return TransparentColor;
                }

                return _colorService.GetColor(_usedColor);
            }
        }

        public Color StrokeColor => _colorService.GetColor(_usedColor);

        #endregion
    }
}
