/*
 * Fragment shown in MainViewModel's content frame for a PartitionViewModel, without being added to
 * the back stack. It hands all setup to a PartitionBaseView built in OnCreateView, calling
 * InitLocale before InitGroups, and forwards OnDestroy to it.
 */
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        addToBackStack: false,
        ViewModelType = typeof(PartitionViewModel))]
    public class PartitionLandView : BaseFragment
    {
        private PartitionBaseView _partitionBaseView;

        protected override int FragmentId => Resource.Layout.fragment_partition_configuration;
        /// <summary>
        /// Null when the bound view model is not a PartitionViewModel, because the cast uses as.
        /// </summary>
        private PartitionViewModel _partitionViewModel => ViewModel as PartitionViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _partitionBaseView = new PartitionBaseView(_partitionViewModel);

            _partitionBaseView.InitLocale(view);
            _partitionBaseView.InitGroups(Activity, view);

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _partitionBaseView.OnDestroy();
        }
    }
}
