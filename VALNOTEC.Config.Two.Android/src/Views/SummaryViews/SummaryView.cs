/*
 * Builds the Android summary screen for SummaryViewModel. When the fragment's view is created, it
 * fills one fluent binding set with the bindings for seven groups of rows and applies them in a
 * single step. On each resume it loads the logo image from the device properties. Every row is a
 * copy of one small layout with a label slot and a value slot, so lookups are scoped to the row's
 * own view. Count rows add a tinted progress bar whose maximum and progress follow view-model
 * values. The shared _view field must be set before any Init method runs, because every lookup
 * searches inside it.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Views;
using AndroidX.Core.Content;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Enums;
using VALNOTEC.Config.Two.Core.ViewModels;
using FFImageLoading.Views;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Visibility;
using Application.Core.MvvmApp.Services;
using CoreResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views.SummaryViews
{
    /// <summary>
    /// Presents this fragment inside the host of MainViewModel, in the content_frame container. The
    /// false argument is the attribute's back-stack flag, so showing this screen does not add a
    /// back-stack entry.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class SummaryView : BaseFragment<SummaryViewModel>
    {
        /// <summary>
        /// Root view returned by the base OnCreateView. It is the search root for every
        /// FindViewById below, so it must be assigned before BindGroups or InitLogo runs.
        /// </summary>
        private View _view;

        /// <summary>
        /// Supplies the Android Context that ContextCompat needs to turn colour resource ids into
        /// ColorStateLists for the progress bar tints.
        /// </summary>
        private readonly IAndroidApplicationContext _androidApplicationContext;
        /// <summary>
        /// Maps a ColorSet value, cast to int, to a colour resource id. It decides the tint of each
        /// progress bar.
        /// </summary>
        private readonly IColorService _colorService;

        /// <summary>
        /// Both services are resolved once, from the MvvmCross IoC container, when the fragment is
        /// constructed. Every Init method that tints a bar depends on them, so they must be
        /// registered before this screen is created.
        /// </summary>
        public SummaryView()
        {
            _androidApplicationContext = MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            _colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();
        }

        /// <summary>
        /// Layout resource id that this fragment hands to its base class as its layout.
        /// </summary>
        protected override int FragmentId { get { return Resource.Layout.SummaryView; } }

        /// <summary>
        /// Runs once per view creation. It stores the base view first and only then builds the
        /// bindings, because every Init method looks up child views inside _view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            _view = base.OnCreateView(inflater, container, savedInstanceState);

            // All data bindings are created here, against the freshly created view. If the view is
            // recreated, the bindings are rebuilt against the new view tree.
            BindGroups();

            // The same root that the bindings were attached to is returned to Android, so the
            // bound widgets are the ones shown on screen.
            return _view;
        }

        /// <summary>
        /// The logo is loaded on resume, not on view creation. A DeviceProperties value that is
        /// available only later is picked up the next time the fragment resumes.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // The logo is not part of the binding set, so it does not follow later
            // DeviceProperties changes while the fragment stays resumed.
            InitLogo();
        }

        /// <summary>
        /// Loads the device logo into the ImageViewAsync with id logo. It reads DeviceProperties
        /// directly instead of binding to it.
        /// </summary>
        private void InitLogo()
        {
            var logo = _view.FindViewById<ImageViewAsync>(Resource.Id.logo);
            // Without device properties there is no image name, so the logo view is left as it is
            // and no load is attempted.
            if (ViewModel.DeviceProperties != null)
            {
                // The image name comes from the device properties. The null and 200 arguments are
                // passed unchanged to the shared helper.
                Functions.AddSvgImage(logo, ViewModel.DeviceProperties.LogoImageName, null, 200);
            }
        }

        /// <summary>
        /// Creates one binding set for the whole screen and passes it through every group
        /// initializer. All bindings are then activated together by one Apply call.
        /// </summary>
        private void BindGroups()
        {
            // The set is typed to this view and SummaryViewModel, so every To(vm => ...) lambda
            // below is checked against SummaryViewModel's members.
            var bindingSet = this.CreateBindingSet<SummaryView, SummaryViewModel>();

            // The groups only fill in their own rows and share no state besides the binding set
            // and _view, so their order affects only the order in which bindings are added.
            InitControlPanelGroup(bindingSet);
            InitUsersGroup(bindingSet);
            InitZonesGroup(bindingSet);
            InitEthernetGroup(bindingSet);
            InitWifiGroup(bindingSet);
            InitCellularNetworkGroup(bindingSet);
            InitSmsModeGroup(bindingSet);

            // Apply activates every binding collected above. Any Bind call added after this point
            // would not be part of this activation, so new rows must be initialised before it.
            bindingSet.Apply();
        }

        #region Control Panel Group

        /// <summary>
        /// Sets the group heading from the shared string resources, then binds the control panel
        /// rows. Model, serial number, hardware, firmware, modules and locks are text rows;
        /// partitions, wired outputs and smart devices are count rows with a progress bar.
        /// </summary>
        private void InitControlPanelGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            // The heading is plain text set once, not bound, so it does not change while the
            // screen is shown.
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleControlPanel).Text = CoreResource.ControlPanel;

            InitControlPanelModel(bindingSet);
            InitControlPanelSerialNumber(bindingSet);
            InitControlPanelHardware(bindingSet);
            InitControlPanelFirmware(bindingSet);
            InitControlPanelModules(bindingSet);
            InitControlPanelLocks(bindingSet);
            InitControlPanelPartitions(bindingSet);
            InitControlPanelWiredOutputs(bindingSet);
            InitControlPanelSmartDevices(bindingSet);
        }

        /// <summary>
        /// The model row binds only its value text. Unlike the other text rows in this group, it
        /// has no visibility binding, so it stays visible even when Model is empty.
        /// </summary>
        private void InitControlPanelModel(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            // Each row is an instance of the same layout. Searching within the row, instead of
            // within _view, is what keeps this lookup from returning another row's
            // wifiPrimaryTitle or wifiPrimaryServer, because FindViewById returns the first match
            // in the tree.
            var modelView = _view.FindViewById(Resource.Id.model);
            // In every group, wifiPrimaryTitle is the label slot and wifiPrimaryServer the value
            // slot, whatever the row actually shows.
            modelView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Model;
            var wifiPrimaryServer = modelView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.Model);
        }

        /// <summary>
        /// Binds the serial number both to the value text and to the visibility of the whole row.
        /// </summary>
        private void InitControlPanelSerialNumber(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var serialNumberView = _view.FindViewById(Resource.Id.serialNumber);
            serialNumberView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.SerialNumber;
            var wifiPrimaryServer = serialNumberView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.SerialNumber);
            // The visibility converter turns the bound value into a View visibility. A value it
            // treats as false, such as null, hides the whole row rather than leaving a label with
            // no value.
            bindingSet.Bind(serialNumberView)
                .For(v => v.Visibility)
                .To(vm => vm.SerialNumber)
                .WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// Same pattern as the serial number row: the firmware value fills the text, and the same
        /// value decides whether the row is shown.
        /// </summary>
        private void InitControlPanelFirmware(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var firmwareView = _view.FindViewById(Resource.Id.firmware);
            firmwareView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Firmware;
            var wifiPrimaryServer = firmwareView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.Firmware);
            bindingSet.Bind(firmwareView)
                .For(v => v.Visibility)
                .To(vm => vm.Firmware)
                .WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// The hardware value fills the text and also drives the row's visibility through the
        /// converter.
        /// </summary>
        private void InitControlPanelHardware(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var hardwareView = _view.FindViewById(Resource.Id.hardware);
            hardwareView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Hardware;
            var wifiPrimaryServer = hardwareView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.Hardware);
            bindingSet.Bind(hardwareView)
                .For(v => v.Visibility)
                .To(vm => vm.Hardware)
                .WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// The modules value fills the text and also drives the row's visibility, so the row is
        /// hidden when the converter treats the value as false.
        /// </summary>
        private void InitControlPanelModules(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var modulesView = _view.FindViewById(Resource.Id.modules);
            modulesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.ExtensionsModules;
            var wifiPrimaryServer = modulesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.Modules);
            bindingSet.Bind(modulesView)
                .For(v => v.Visibility)
                .To(vm => vm.Modules)
                .WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// The locks value fills the text and also drives the row's visibility through the same
        /// converter.
        /// </summary>
        private void InitControlPanelLocks(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var locksView = _view.FindViewById(Resource.Id.locks);
            locksView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Locks;
            var wifiPrimaryServer = locksView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer)
                .For(v => v.Text)
                .To(vm => vm.Locks);
            bindingSet.Bind(locksView)
                .For(v => v.Visibility)
                .To(vm => vm.Locks)
                .WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// A count row: the text shows PartitionsCurrent and the progress bar fills
        /// PartitionsCurrent out of PartitionsMax. For example, Max 8 and Current 3 show "3" and
        /// fill three eighths of the bar. This row has no visibility binding.
        /// </summary>
        private void InitControlPanelPartitions(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var partitionsView = _view.FindViewById(Resource.Id.partitions);
            partitionsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Partitions;
            var wifiPrimaryServer = partitionsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.PartitionsCurrent);
            var progressView = partitionsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            // The tint is set once, directly on the widget, from the Partitions colour. Each count
            // row uses its own ColorSet entry, so bars can be told apart by colour.
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.Partitions));
            // Max is bound before Progress. ProgressBar clamps Progress to Max, so a current value
            // above the default maximum would otherwise be cut down when first applied.
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.PartitionsMax);
            // The same PartitionsCurrent value drives both the text and the bar, so the two always
            // show the same count.
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.PartitionsCurrent);
        }

        /// <summary>
        /// A count row for wired outputs: the text shows WiredOutputsCurrent and the bar fills it
        /// out of WiredOutputsMax, tinted with the WiredOutputs colour. It has no visibility
        /// binding.
        /// </summary>
        private void InitControlPanelWiredOutputs(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var wiredOutputsView = _view.FindViewById(Resource.Id.wiredOutputs);
            wiredOutputsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.WiredOutputs;
            var wifiPrimaryServer = wiredOutputsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.WiredOutputsCurrent);
            var progressView = wiredOutputsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.WiredOutputs));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.WiredOutputsMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.WiredOutputsCurrent);
        }

        /// <summary>
        /// A count row for smart devices, tinted with the SmartDevices colour. Unlike the partition
        /// and wired output rows, its visibility depends on a device capability flag.
        /// </summary>
        private void InitControlPanelSmartDevices(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var smartDevicesView = _view.FindViewById(Resource.Id.smartDevices);
            smartDevicesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.SmartDevices;
            var wifiPrimaryServer = smartDevicesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.SmartDevicesCurrent);
            var progressView = smartDevicesView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.SmartDevices));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.SmartDevicesMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.SmartDevicesCurrent);
            // The visibility binding follows the nested path
            // DeviceProperties.Support.SmartDevices, so the row appears only for devices whose
            // support data reports that feature.
            bindingSet.Bind(smartDevicesView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.SmartDevices).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        #endregion

        #region Users Group

        /// <summary>
        /// Sets the users heading and binds three count rows: users, remote controllers and smart
        /// tags. The last two can be hidden by device support flags.
        /// </summary>
        private void InitUsersGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleUsers).Text = CoreResource.Users;

            InitUsers(bindingSet);
            InitRemoteControllers(bindingSet);
            InitSmartTags(bindingSet);
        }

        /// <summary>
        /// The users row always shows. The text is UsersCurrent, and the bar fills UsersCurrent out
        /// of UsersMax in the Users colour. For example, 5 of 32 fills about 16 percent of the bar.
        /// </summary>
        private void InitUsers(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var usersView = _view.FindViewById(Resource.Id.users);
            usersView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Users;
            var wifiPrimaryServer = usersView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.UsersCurrent);
            var progressView = usersView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.Users));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.UsersMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.UsersCurrent);
        }

        /// <summary>
        /// The remote controllers row follows the same count pattern, using RemotesCurrent and
        /// RemotesMax and tinted with the RemoteControllers colour.
        /// </summary>
        private void InitRemoteControllers(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var remotesView = _view.FindViewById(Resource.Id.remoteControllers);
            remotesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.RemoteControllers;
            var wifiPrimaryServer = remotesView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.RemotesCurrent);
            var progressView = remotesView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.RemoteControllers));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.RemotesMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.RemotesCurrent);
            // The row is shown only when the device's support data reports remote controller
            // support.
            bindingSet.Bind(remotesView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.RemoteController).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// The smart tags row follows the count pattern, using SmartTagsCurrent and SmartTagsMax
        /// and tinted with the SmartTagMarkers colour.
        /// </summary>
        private void InitSmartTags(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var smartTagsView = _view.FindViewById(Resource.Id.smartTags);
            smartTagsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.SmartTagMarkers;
            var wifiPrimaryServer = smartTagsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.SmartTagsCurrent);
            var progressView = smartTagsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.SmartTagMarkers));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.SmartTagsMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.SmartTagsCurrent);
            // The row's visibility follows the same Support.SmartDevices flag as the smart devices
            // row, so the two rows appear and disappear together.
            bindingSet.Bind(smartTagsView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.SmartDevices).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        #endregion

        #region Zones Group

        /// <summary>
        /// Sets the zones heading and binds the total row plus five category rows. The colours of
        /// the category bars match the colours of the segments in the total row.
        /// </summary>
        private void InitZonesGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleZones).Text = CoreResource.Zones;

            InitTotal(bindingSet);
            InitDetectors(bindingSet);
            InitKeypads(bindingSet);
            InitWirelessPirCam(bindingSet);
            InitWirelessSirens(bindingSet);
            InitWiredInputs(bindingSet);
        }

        /// <summary>
        /// The total row shows ZonesCurrent as text and stacks five progress bars that all share
        /// ZonesMax as their maximum. Because of the shared maximum, their fill lengths are
        /// comparable on one scale.
        /// </summary>
        private void InitTotal(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var totalView = _view.FindViewById(Resource.Id.total);
            totalView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Total;
            var wifiPrimaryServer = totalView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.ZonesCurrent);

            // The first bar shows all current zones, using the TotalFourGroups colour, which is
            // also the tint of the wired inputs row. For example, ZonesMax 64 and ZonesCurrent 40
            // fill 40 of 64 steps.
            var progressView1 = totalView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress1);
            progressView1.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalFourGroups));
            bindingSet.Bind(progressView1).For(v => v.Max).To(vm => vm.ZonesMax);
            bindingSet.Bind(progressView1).For(v => v.Progress).To(vm => vm.ZonesCurrent);

            // The second bar uses the TotalThreeGroups colour, which is also the tint of the
            // wireless sirens row, and shows TotalCurrentFourGroups against ZonesMax.
            var progressView2 = totalView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress2);
            progressView2.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalThreeGroups));
            bindingSet.Bind(progressView2).For(v => v.Max).To(vm => vm.ZonesMax);
            // Each of bars two to four is driven by its own running total from the view model. It
            // is the view model, not this view, that computes these totals.
            bindingSet.Bind(progressView2).For(v => v.Progress).To(vm => vm.TotalCurrentFourGroups);

            // The third bar uses the TotalTwoGroups colour, matching the PIR camera row, and shows
            // TotalCurrentThreeGroups against ZonesMax.
            var progressView3 = totalView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress3);
            progressView3.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalTwoGroups));
            bindingSet.Bind(progressView3).For(v => v.Max).To(vm => vm.ZonesMax);
            bindingSet.Bind(progressView3).For(v => v.Progress).To(vm => vm.TotalCurrentThreeGroups);

            // The fourth bar uses the TotalSingleGroup colour, matching the keypads row, and shows
            // TotalCurrentTwoGroups against ZonesMax.
            var progressView4 = totalView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress4);
            progressView4.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalSingleGroup));
            bindingSet.Bind(progressView4).For(v => v.Max).To(vm => vm.ZonesMax);
            bindingSet.Bind(progressView4).For(v => v.Progress).To(vm => vm.TotalCurrentTwoGroups);

            // The fifth bar uses the Detectors colour, matching the detectors row, and shows
            // DetectorsCurrent against ZonesMax rather than against DetectorsMax. For example, 10
            // detectors out of 64 zones fill 10 of 64 steps.
            var progressView5 = totalView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress5);
            progressView5.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.Detectors));
            bindingSet.Bind(progressView5).For(v => v.Max).To(vm => vm.ZonesMax);
            bindingSet.Bind(progressView5).For(v => v.Progress).To(vm => vm.DetectorsCurrent);
        }

        /// <summary>
        /// A count row for detectors: DetectorsCurrent out of DetectorsMax, tinted with the same
        /// Detectors colour as the fifth total bar.
        /// </summary>
        private void InitDetectors(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var detectorsView = _view.FindViewById(Resource.Id.detectors);
            detectorsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Detectors;
            var wifiPrimaryServer = detectorsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.DetectorsCurrent);
            var progressView = detectorsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.Detectors));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.DetectorsMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.DetectorsCurrent);
            // The row is shown only when the device's support data reports wireless device
            // support.
            bindingSet.Bind(detectorsView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.WirelessDevice).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// A count row for keypads: KeypadsCurrent out of KeypadsMax, tinted with TotalSingleGroup
        /// to match the fourth total bar.
        /// </summary>
        private void InitKeypads(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var keypadsView = _view.FindViewById(Resource.Id.keypads);
            keypadsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.Keypads;
            var wifiPrimaryServer = keypadsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.KeypadsCurrent);
            var progressView = keypadsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            // The colour comes from the TotalSingleGroup entry instead of a keypad-specific one.
            // Changing it would break the colour match with the total row.
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalSingleGroup));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.KeypadsMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.KeypadsCurrent);
            // The row is shown only when the device's support data reports wireless keypad
            // support.
            bindingSet.Bind(keypadsView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.WirelessKeypad).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// A count row for PIR camera detectors: DetectorsPircamCurrent out of DetectorsPircamMax,
        /// tinted with TotalTwoGroups to match the third total bar. It is shown only when the
        /// support data reports PirCam.
        /// </summary>
        private void InitWirelessPirCam(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var detectorsPircamView = _view.FindViewById(Resource.Id.detectorsPircam);
            detectorsPircamView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.DetectorsPircam;
            var wifiPrimaryServer = detectorsPircamView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.DetectorsPircamCurrent);
            var progressView = detectorsPircamView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalTwoGroups));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.DetectorsPircamMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.DetectorsPircamCurrent);
            bindingSet.Bind(detectorsPircamView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.PirCam).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// A count row for wireless sirens: SirensCurrent out of SirensMax, tinted with
        /// TotalThreeGroups to match the second total bar. It is shown only when the support data
        /// reports wireless siren support.
        /// </summary>
        private void InitWirelessSirens(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var wirelessSirensView = _view.FindViewById(Resource.Id.sirens);
            wirelessSirensView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.WirelessSirens;
            var wifiPrimaryServer = wirelessSirensView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.SirensCurrent);
            var progressView = wirelessSirensView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalThreeGroups));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.SirensMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.SirensCurrent);
            bindingSet.Bind(wirelessSirensView).For(v => v.Visibility).To(vm => vm.DeviceProperties.Support.WirelessSiren).WithConversion(new MvxVisibilityValueConverter(), null);
        }

        /// <summary>
        /// A count row for wired inputs: WiredInputsCurrent out of WiredInputsMax, tinted with
        /// TotalFourGroups to match the first total bar. It has no visibility binding, so it is
        /// always shown.
        /// </summary>
        private void InitWiredInputs(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            var wiredInputsView = _view.FindViewById(Resource.Id.wiredInputs);
            wiredInputsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.WiredInputs;
            var wifiPrimaryServer = wiredInputsView.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.WiredInputsCurrent);
            var progressView = wiredInputsView.FindViewById<global::Android.Widget.ProgressBar>(Resource.Id.progress);
            progressView.ProgressTintList = ContextCompat.GetColorStateList(_androidApplicationContext.Context, _colorService.GetColorId((int)ColorSet.TotalFourGroups));
            bindingSet.Bind(progressView).For(v => v.Max).To(vm => vm.WiredInputsMax);
            bindingSet.Bind(progressView).For(v => v.Progress).To(vm => vm.WiredInputsCurrent);
        }

        #endregion

        #region Ethernet Group

        /// <summary>
        /// Binds the primary and backup Ethernet entries. Each entry's visibility follows its
        /// Active flag, its title is a fixed string and its value shows the server bound from the
        /// view model.
        /// </summary>
        private void InitEthernetGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleEthernet).Text = CoreResource.Ethernet;

            var ethernetPrimary = _view.FindViewById(Resource.Id.ethernetPrimary);
            // The Active flag controls the whole entry through the converter, so an inactive
            // primary server hides both its title and its value.
            bindingSet.Bind(ethernetPrimary).For(v => v.Visibility).To(vm => vm.EthernetPrimaryActive).WithConversion(new MvxVisibilityValueConverter(), null);
            ethernetPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.PrimaryServer;
            var wifiPrimaryServer = ethernetPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.EthernetPrimaryServer);

            // The backup entry mirrors the primary one with its own Active flag and server value,
            // so the two can be shown or hidden independently.
            var ethernetBackup = _view.FindViewById(Resource.Id.ethernetBackup);
            bindingSet.Bind(ethernetBackup).For(v => v.Visibility).To(vm => vm.EthernetBackupActive).WithConversion(new MvxVisibilityValueConverter(), null);
            ethernetBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.BackupServer;
            var wifiBackupServer = ethernetBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiBackupServer).For(v => v.Text).To(vm => vm.EthernetBackupServer);
        }

        #endregion

        #region WiFi Group

        /// <summary>
        /// Binds the primary and backup Wi-Fi entries in the same way as Ethernet. Each is hidden
        /// when its Active flag is false, and each shows the server bound from the view model.
        /// </summary>
        private void InitWifiGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleWifi).Text = CoreResource.Wifi;

            var wiFiPrimary = _view.FindViewById(Resource.Id.wiFiPrimary);
            // Visibility is bound before the title is set. The order makes no difference, because
            // nothing takes effect until Apply runs in BindGroups.
            bindingSet.Bind(wiFiPrimary).For(v => v.Visibility).To(vm => vm.WiFiPrimaryActive).WithConversion(new MvxVisibilityValueConverter(), null);
            wiFiPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.PrimaryServer;
            var wifiPrimaryServer = wiFiPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.WiFiPrimaryServer);

            var wiFiBackup = _view.FindViewById(Resource.Id.wiFiBackup);
            bindingSet.Bind(wiFiBackup).For(v => v.Visibility).To(vm => vm.WiFiBackupActive).WithConversion(new MvxVisibilityValueConverter(), null);
            wiFiBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle).Text = CoreResource.BackupServer;
            var wifiBackupServer = wiFiBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiBackupServer).For(v => v.Text).To(vm => vm.WiFiBackupServer);
        }

        #endregion

        #region Cellular Network Group

        /// <summary>
        /// Binds the primary and backup cellular entries. Unlike Ethernet and Wi-Fi, the titles
        /// here are bound to description values, so the label text can change with the view model.
        /// </summary>
        private void InitCellularNetworkGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleCellularNetwork).Text = CoreResource.CellularNetwork;

            var cellularPrimary = _view.FindViewById(Resource.Id.cellularPrimary);
            bindingSet.Bind(cellularPrimary).For(v => v.Visibility).To(vm => vm.CellularPrimaryActive).WithConversion(new MvxVisibilityValueConverter(), null);
            var wifiPrimaryTitle = cellularPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle);
            // The title slot takes CellularPrimaryDescription instead of a fixed resource string,
            // and the value slot shows CellularPrimaryServer.
            bindingSet.Bind(wifiPrimaryTitle).For(v => v.Text).To(vm => vm.CellularPrimaryDescription);
            var wifiPrimaryServer = cellularPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.CellularPrimaryServer);

            var cellularBackup = _view.FindViewById(Resource.Id.cellularBackup);
            // The backup entry has its own Active flag, description and server value, independent
            // of the primary entry.
            bindingSet.Bind(cellularBackup).For(v => v.Visibility).To(vm => vm.CellularBackupActive).WithConversion(new MvxVisibilityValueConverter(), null);
            var wifiBackupTitle = cellularBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle);
            bindingSet.Bind(wifiBackupTitle).For(v => v.Text).To(vm => vm.CellularBackupDescription);
            var wifiBackupServer = cellularBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiBackupServer).For(v => v.Text).To(vm => vm.CellularBackupServer);
        }

        #endregion

        #region Sms Mode Group

        /// <summary>
        /// Binds the primary and backup SMS entries. Each is shown by its Active flag, labelled by
        /// a bound description and filled with a bound phone number.
        /// </summary>
        private void InitSmsModeGroup(MvxFluentBindingDescriptionSet<SummaryView, SummaryViewModel> bindingSet)
        {
            _view.FindViewById<global::Android.Widget.TextView>(Resource.Id.titleSmsMode).Text = CoreResource.SmsMode;

            var smsPrimary = _view.FindViewById(Resource.Id.smsModePrimary);
            bindingSet.Bind(smsPrimary).For(v => v.Visibility).To(vm => vm.SmsModePrimaryActive).WithConversion(new MvxVisibilityValueConverter(), null);
            var wifiPrimaryTitle = smsPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle);
            // As in the cellular group, the title is bound to a description value instead of a
            // fixed string.
            bindingSet.Bind(wifiPrimaryTitle).For(v => v.Text).To(vm => vm.SmsModePrimaryDescription);
            var wifiPrimaryServer = smsPrimary.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            // The value slot of the reused row layout shows the primary phone number here instead
            // of a server.
            bindingSet.Bind(wifiPrimaryServer).For(v => v.Text).To(vm => vm.SmsModePrimaryPhoneNumber);

            var smsBackup = _view.FindViewById(Resource.Id.smsModeBackup);
            // The backup entry's visibility, title and phone number come from the backup-specific
            // properties, so the two entries are shown or hidden independently.
            bindingSet.Bind(smsBackup).For(v => v.Visibility).To(vm => vm.SmsModeBackupActive).WithConversion(new MvxVisibilityValueConverter(), null);
            var wifiBackupTitle = smsBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryTitle);
            bindingSet.Bind(wifiBackupTitle).For(v => v.Text).To(vm => vm.SmsModeBackupDescription);
            var wifiBackupServer = smsBackup.FindViewById<global::Android.Widget.TextView>(Resource.Id.wifiPrimaryServer);
            bindingSet.Bind(wifiBackupServer).For(v => v.Text).To(vm => vm.SmsModeBackupPhoneNumber);
        }

        #endregion
    }
}
