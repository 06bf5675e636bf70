/*
 * Fragment shown in the main view model's container that fills two lists from the view model, one
 * for phone line settings and one for DTMF phone numbers, right after the base class inflates the
 * layout.
 */
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.Container,
                    popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class
        PhoneLineView :
            BaseFragment<PhoneLineViewModel>
    {
        protected override int FragmentId { get; } = Resource.Layout.fragment_phone_line_view;
      

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            InitGroups(view);
         
            return view;
        }
        /// <summary>
        /// Each group is bound to the list whose resource id is passed in. The returned values are
        /// not kept, because this view reacts to no later changes.
        /// </summary>
        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.PhoneLineSettingsGroup,
                Resource.Id.phone_line_tv);

            Functions.InitGroup(Activity, view, ViewModel.DtmfPhoneNumbers,
                Resource.Id.dtmf_numbers_tv);
        }
    }
}
