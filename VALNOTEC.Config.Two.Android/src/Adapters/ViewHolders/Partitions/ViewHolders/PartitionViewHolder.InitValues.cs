/*
 * Fills a partition row's views from one partition observable: icon, name, default marker, nested
 * info list and label background.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions.ViewHolders
{
    public partial class PartitionViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private void InitValues(TalrolorPartitionObservable _partition)
        {
            Functions.AddSvgImage(Image, _partition.IconResourceName, _colorService.GetColorString(Resource.Color.colorControlActive), 50);

            DisplayName.Text = _partition.DisplayNameFull;
            IsDefault.Text = _partition.DefaultText;
            // IsDefault goes through the bool-to-visibility converter and is cast to ViewStates,
            // so the marker's visibility follows the partition's default flag.
            IsDefault.Visibility = (ViewStates)_boolToVisibilityHidden.Convert(_partition.IsDefault, null, null, System.Globalization.CultureInfo.CurrentCulture);

            // Hands this partition's info list to the nested adapter, replacing whatever a
            // previous partition left there when the holder is reused.
            _adapter.ChangeCollection(_partition.PartitionInfo);

            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.colorTitle));
        }
    }
}
