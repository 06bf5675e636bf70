/*
 * Base for MvvmCross AppCompat dialog fragments. It inflates the layout id that each subclass
 * supplies through the binding context. If the layout contains a toolbar, that toolbar becomes the
 * host activity's action bar with an up arrow. The generic subclass exposes the view model already
 * cast to its type.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    public abstract class BaseDialogFragment : MvxAppCompatDialogFragment
    {
        /// <summary>
        /// The cast throws InvalidCastException if the dialog is hosted by an activity that is not
        /// an MvxAppCompatActivity.
        /// </summary>
        public MvxAppCompatActivity ParentActivity => (MvxAppCompatActivity)Activity;
        
        protected abstract int FragmentId { get; }

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base result is discarded. The view is inflated with bindings and no parent, so
            // layout parameters of its root come from the dialog rather than from the container.
            var view = this.BindingInflate(FragmentId, null);
            _toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            if (_toolbar != null)
            {
                ParentActivity.SetSupportActionBar(_toolbar);
                ParentActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }
            return view;
        }
    }

    public abstract class BaseDialogFragment<TViewModel>: BaseDialogFragment
        where TViewModel : class, IMvxViewModel
    {
        /// <summary>
        /// Hides the base property with a typed one. Reading it throws InvalidCastException if the
        /// bound view model is of a different type.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel) base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
