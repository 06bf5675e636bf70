/*
 * A full-screen activity that lists the device's event history as filtered by
 * EventsHistoryAndroidViewModel and can show a device information dialog. OnCreate applies the
 * theme, sets the layout and toolbar, and then InitControls wires the list and buttons before
 * InitLocale fills the captions. A PropertyChanged handler passes FilteredLogEvents to the adapter
 * whenever the view model replaces it. The same handler keeps the screen on while IsReadingHistory
 * is true. Resuming registers the activity as the current one, and pausing during a history read
 * clears the screen-on flag and calls StartConnectionCommand.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using AppResources = Application.Core.Resources.Resource;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using NLog;
using SyviZo.FastScrollRecyclerViewLib;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "EventsHistoryView", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme")]
    public class EventsHistoryView : BaseActivity<EventsHistoryAndroidViewModel>
    {
        /// <summary>
        /// Turns the device type enum into display text for the info dialog.
        /// </summary>
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;

        private readonly IColorService _colorService;

        public EventsHistoryView()
        {
            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Runs before base.OnCreate and SetContentView, so any theme it applies is in effect
            // when the layout is inflated.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
            }

            // Every FindViewById below depends on this layout being set first, which is why
            // InitControls and InitLocale come after it.
            SetContentView(Resource.Layout.eventsHistoryView);

            // The toolbar becomes the support action bar, with its title taken from the view
            // model; the up arrow it enables is handled in OnOptionsItemSelected.
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitControls();
            InitLocale();
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.saveTextView).Text = AppResources.Save;
            FindViewById<TextView>(Resource.Id.openTextView).Text = AppResources.Open;
            FindViewById<TextView>(Resource.Id.clearButtonTextView).Text = AppResources.Clear;
            FindViewById<EditText>(Resource.Id.searchEditText).Hint = AppResources.Search;
            FindViewById<TextView>(Resource.Id.infoTextView).Text = AppResources.Info;
            FindViewById<Button>(Resource.Id.btnStartMonitoring).Text = AppResources.MonitorStart;
            FindViewById<Button>(Resource.Id.btnStopMonitoring).Text = AppResources.Stop;
        }

        private void InitControls()
        {
            var logEventsRecyclerView = FindViewById<FastScrollRecyclerView>(Resource.Id.logEventsRecyclerView);

            var adapter = new LogEventsAdapter();
            // The list shows the filtered collection, and only changes to FilteredLogEvents reach
            // the adapter.
            adapter.ChangeCollection(ViewModel.FilteredLogEvents);

            logEventsRecyclerView.SetAdapter(adapter);

            var linearLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            logEventsRecyclerView.SetLayoutManager(linearLayoutManager);

            var stickyHeaderDecoration = new StickyHeaderDecoration(adapter);
            logEventsRecyclerView.AddItemDecoration(stickyHeaderDecoration);

            var divider = new Decorators.DividerItemDecoration(this);
            logEventsRecyclerView.AddItemDecoration(divider);

            // Only two property names are acted on, and any other change is ignored.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.FilteredLogEvents))
                {
                    adapter.ChangeCollection(ViewModel.FilteredLogEvents);
                }

                if (args.PropertyName == nameof(ViewModel.IsReadingHistory))
                {
                    // KeepScreenOn is set while history is being read and cleared when reading
                    // stops, so the screen can dim again afterwards.
                    if (ViewModel.IsReadingHistory)
                    {
                        Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                    }
                    else
                    {
                        Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    }
                }
            };

            FindViewById(Resource.Id.infoButton).Click += (sender, args) =>
            {
                if (!FastClickLock.CanClick())
                    return;

                var dialogBuilder = new global::Android.App.AlertDialog.Builder(this);
                // The dialog layout is inflated again on each tap, with labels taken from the
                // resources and values read from the view model at that moment.
                var dialogLayout = LayoutInflater.Inflate(Resource.Layout.deviceInfoDialogView, null);
                dialogLayout.FindViewById<TextView>(Resource.Id.typeLabelTextView).Text = AppResources.Type;
                // The Type value is converted with the current culture into its description text
                // before it is shown.
                dialogLayout.FindViewById<TextView>(Resource.Id.typeTextView).Text = (string)_enumDescriptionToStringConverter.Convert(ViewModel.Type, null, null, CultureInfo.CurrentCulture);
                dialogLayout.FindViewById<TextView>(Resource.Id.serialNumberLabelTextView).Text = AppResources.SerialNumber;
                dialogLayout.FindViewById<TextView>(Resource.Id.serialNumberTextView).Text = ViewModel.SerialNumber;
                dialogLayout.FindViewById<TextView>(Resource.Id.firmwareLabelTextView).Text = AppResources.Firmware;
                dialogLayout.FindViewById<TextView>(Resource.Id.firmwareTextView).Text = ViewModel.FirmwareVersion;
                dialogLayout.FindViewById<TextView>(Resource.Id.hardwareLabelTextView).Text = AppResources.Hardware;
                dialogLayout.FindViewById<TextView>(Resource.Id.hardwareTextView).Text = ViewModel.HardwareVersion;

                dialogBuilder.SetTitle(AppResources.InformationsAboutDevice);
                dialogBuilder.SetView(dialogLayout);
#pragma warning disable CS0618
                dialogBuilder.SetPositiveButton(AppResources.Ok, (s, e) => { });
#pragma warning restore CS0618

                var alertDialog = dialogBuilder.Create();
                // Asks for the soft keyboard to be visible when the dialog window opens.
                alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

                try
                {
                    // A Java exception thrown by Show is caught and logged through NLog instead of
                    // ending the click handler with an exception.
                    alertDialog.Show();
                }
                catch (Java.Lang.Exception e)
                {
                    var logger = LogManager.GetCurrentClassLogger();
                    logger.Error($"Cannot show Alert Dialog - {e}");
                }
            };
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registers this activity in the shared application context each time it comes to the
            // front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // The up button finishes the activity, and the call then still falls through to
                // the base handler.
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnPause()
        {
            base.OnPause();

            // When the activity is paused in the middle of a history read, the screen-on flag is
            // dropped and the view model's StartConnectionCommand is called.
            if (ViewModel.IsReadingHistory)
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                ViewModel.StartConnectionCommand();
            }
        }
    }
}
