/*
 * Builds the transmitter summary screen: localized titles, bound values and progress bars for the
 * transmitter, wired inputs and outputs, Ethernet, cellular and SMS routes. OnCreateView keeps the
 * created view in a field, then BindGroups collects every binding into one set and applies it
 * once, so each Init method must only add to the set and never apply it. Every row is a shared
 * layout whose title and value children carry the same ids, so each lookup is scoped to that row's
 * container. OnResume, which runs after OnCreateView, redraws the logo from the view model's
 * device properties each time the screen returns.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Visibility;
using Application.Core.Resources;
using MvvmCross;
using System;
using Application.Core.MvvmApp.Services;
using Strings = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
    public class SummaryTransmitterView : BaseFragment<SummaryTransmitterViewModel>
    {
        /// <summary>
        /// Held from OnCreateView onward because the Init methods and the logo refresh in OnResume
        /// all search it; it is null before OnCreateView runs.
        /// </summary>
        private View _view;
        private readonly IAndroidApplicationContext _androidApplicationContext;
        private readonly IColorService _colorService;
        
        protected override int FragmentId => Resource.Layout.SummaryTransmitterView;
        
        public SummaryTransmitterView()
        {
            // Both services are resolved from the MvvmCross container during construction, so they
            // must already be registered when the fragment is created.
            this._androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            this._colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        /// <summary>
        /// The created view is stored before BindGroups because every Init method reads _view; the
        /// returned view is the same object that later receives the bound values.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this._view = base.OnCreateView(inflater, container, savedInstanceState);
            this.BindGroups();
            return this._view;
        }

        /// <summary>
        /// Runs on every resume, not only the first, so the logo is redrawn each time the screen
        /// comes back; base.OnResume comes first as Android requires for fragment lifecycle
        /// callbacks.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            this.InitLogo();
        }

        private void InitLogo()
        {
            // Looks the image view up again on every resume from the stored _view rather than
            // caching it.
            var logoImageView = this._view.FindViewById<ImageView>(Resource.Id.iv_summaryLogo);
            // With no DeviceProperties the image view is left untouched, so whatever it showed
            // before stays on screen.
            if (this.ViewModel.DeviceProperties != null)
                Functions.AddSvgImage(logoImageView, this.ViewModel.DeviceProperties.LogoImageName, null, 200);
        }

        private void BindGroups()
        {
            // One set serves the whole screen: each Init method adds descriptions, and only the
            // single Apply at the end activates them, so a binding added after Apply would not
            // take effect.
            var bindingSet = this.CreateBindingSet<SummaryTransmitterView, SummaryTransmitterViewModel>();

            InitTransmitterGroup(bindingSet);
            InitInputsOutputsGroup(bindingSet);
            InitEthernetGroup(bindingSet);
            InitCellularNetworkGroup(bindingSet);
            InitSmsModeGroup(bindingSet);

            bindingSet.Apply();
        }

        /// <summary>
        /// The model and partitions rows get no visibility binding, so they stay shown even when
        /// their values are empty, while the serial number, firmware, hardware and locks rows can
        /// collapse.
        /// </summary>
        private void InitTransmitterGroup(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            // Group headings like this one are plain text set once from the resource strings; only
            // row values and visibility go through the binding set.
            this._view.FindViewById<TextView>(Resource.Id.tv_controlPanel).Text = Strings.ControlPanel;
            this.InitModel(bindingSet);
            this.InitSerialNumber(bindingSet);
            this.InitFirmware(bindingSet);
            this.InitHardware(bindingSet);
            this.InitLocks(bindingSet);
            this.InitPartitions(bindingSet);
        }

        private void InitInputsOutputsGroup(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            this._view.FindViewById<TextView>(Resource.Id.tv_inputsOutputs).Text = Strings.InputsOutputs;
            this.InitWiredInputs(bindingSet);
            this.InitWiredOutputs(bindingSet);
        }

        private void InitModel(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            // The container is searched for its title and value children instead of _view because
            // every summary row reuses the same child ids; a lookup on _view would return the
            // first row's children.
            var highlightSummaryText = this._view.FindViewById(Resource.Id.csv_transmitterModelText);
            highlightSummaryText.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.Model;
            // The cast assumes the value child in each row is a TextView; the binding then targets
            // its Text property.
            var transmitterModel = (TextView)highlightSummaryText.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterModel).For(v => v.Text).To(vm => vm.Model);
        }

        private void InitSerialNumber(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryText = this._view.FindViewById(Resource.Id.csv_transmitterSerialNumberText);
            highlightSummaryText.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.SerialNumber;
            var transmitterViewSerialNumber = (TextView)highlightSummaryText.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewSerialNumber).For(v => v.Text).To(vm => vm.SerialNumber);
            // MvxVisibilityValueConverter maps the bound value to visible or collapsed, so a null
            // serial number hides the whole row, title included, rather than leaving a bare title.
            bindingSet.Bind(highlightSummaryText).For(v => v.Visibility).To(vm => vm.SerialNumber).WithConversion(new MvxVisibilityValueConverter());
        }

        private void InitFirmware(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryText = this._view.FindViewById(Resource.Id.csv_transmitterFirmwareText);
            highlightSummaryText.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.Firmware;
            var transmitterViewFirmware = (TextView)highlightSummaryText.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewFirmware).For(v => v.Text).To(vm => vm.Firmware);
            bindingSet.Bind(highlightSummaryText).For(v => v.Visibility).To(vm => vm.Firmware).WithConversion(new MvxVisibilityValueConverter());
        }

        private void InitHardware(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryText = this._view.FindViewById(Resource.Id.csv_transmitterHardwareText);
            highlightSummaryText.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.Hardware;
            var transmitterViewHardware = (TextView)highlightSummaryText.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewHardware).For(v => v.Text).To(vm => vm.Hardware);
            bindingSet.Bind(highlightSummaryText).For(v => v.Visibility).To(vm => vm.Hardware).WithConversion(new MvxVisibilityValueConverter());
        }

        private void InitLocks(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryText = this._view.FindViewById(Resource.Id.csv_transmitterLocksText);
            highlightSummaryText.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.Locks;
            var transmitterViewLocks = (TextView)highlightSummaryText.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewLocks).For(v => v.Text).To(vm => vm.Locks);
            bindingSet.Bind(highlightSummaryText).For(v => v.Visibility).To(vm => vm.Locks).WithConversion(new MvxVisibilityValueConverter());
        }

        private void InitPartitions(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            // This row uses the same title and value ids as the text rows plus a
            // highlight_summary_progressBar child, and PartitionsCurrent feeds both the number
            // shown and the bar's fill.
            var highlightSummaryProgress = this._view.FindViewById(Resource.Id.csv_transmitterPartitionsText);
            highlightSummaryProgress.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.Partitions;
            var transmitterViewPartitionsText = (TextView)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewPartitionsText).For(v => v.Text).To(vm => vm.PartitionsCurrent);
            var transmitterViewPartitionsProgress = (ProgressBar)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_progressBar);
            // The tint comes from the colour service's id for a theme attribute, resolved against
            // the application context. It is set once here rather than bound, so it does not
            // change while this view lives.
            transmitterViewPartitionsProgress.ProgressTintList = ContextCompat.GetColorStateList(this._androidApplicationContext.Context, this._colorService.GetColorId(Resource.Attribute.CSummarySegmentTransmitter));
            // Android clamps Progress to the bar's current Max, which is 100 until set, and Max is
            // bound ahead of Progress. For example, 150 of 200 would show as a full bar at 100 if
            // Progress arrived while Max was still 100.
            bindingSet.Bind(transmitterViewPartitionsProgress).For(v => v.Max).To(vm => vm.PartitionsMax);
            bindingSet.Bind(transmitterViewPartitionsProgress).For(v => v.Progress).To(vm => vm.PartitionsCurrent);
        }

        /// <summary>
        /// Same row pattern as partitions, fed by the wired input counts and tinted with the inputs
        /// segment colour. The fill ratio is WiredInputsCurrent over WiredInputsMax, so 4 of 8
        /// fills half the bar.
        /// </summary>
        private void InitWiredInputs(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryProgress = this._view.FindViewById(Resource.Id.csv_transmitterWiredInputsText);
            highlightSummaryProgress.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.WiredInputs;
            var transmitterViewWiredInputsText = (TextView)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewWiredInputsText).For(v => v.Text).To(vm => vm.WiredInputsCurrent);
            var transmitterViewWiredInputsProgress = (ProgressBar)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_progressBar);
            transmitterViewWiredInputsProgress.ProgressTintList = ContextCompat.GetColorStateList(this._androidApplicationContext.Context, this._colorService.GetColorId(Resource.Attribute.CSummarySegmentTransmitterInputs));
            bindingSet.Bind(transmitterViewWiredInputsProgress).For(v => v.Max).To(vm => vm.WiredInputsMax);
            bindingSet.Bind(transmitterViewWiredInputsProgress).For(v => v.Progress).To(vm => vm.WiredInputsCurrent);
        }

        /// <summary>
        /// Mirrors the inputs row for wired outputs, with its own segment colour attribute; Max is
        /// bound before Progress here too because of the same clamping.
        /// </summary>
        private void InitWiredOutputs(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            var highlightSummaryProgress = this._view.FindViewById(Resource.Id.csv_transmitterWiredOutputsText);
            highlightSummaryProgress.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.WiredOutputs;
            var transmitterViewWiredOutputsText = (TextView)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(transmitterViewWiredOutputsText).For(v => v.Text).To(vm => vm.WiredOutputsCurrent);
            var transmitterViewWiredOutputsProgress = (ProgressBar)highlightSummaryProgress.FindViewById(Resource.Id.highlight_summary_progressBar);
            transmitterViewWiredOutputsProgress.ProgressTintList = ContextCompat.GetColorStateList(this._androidApplicationContext.Context, this._colorService.GetColorId(Resource.Attribute.CSummarySegmentTransmitterOutputs));
            bindingSet.Bind(transmitterViewWiredOutputsProgress).For(v => v.Max).To(vm => vm.WiredOutputsMax);
            bindingSet.Bind(transmitterViewWiredOutputsProgress).For(v => v.Progress).To(vm => vm.WiredOutputsCurrent);
        }

        /// <summary>
        /// Primary and backup Ethernet rows are shown or collapsed by their own active flags, so
        /// either, both or neither can appear. The titles are fixed localized text and only the
        /// server values are bound.
        /// </summary>
        private void InitEthernetGroup(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            this._view.FindViewById<TextView>(Resource.Id.tv_ethernetTitle).Text = Strings.Ethernet;
            var llvPrimaryEthernet = this._view.FindViewById(Resource.Id.llv_transmitterPrimaryEthernet);
            bindingSet.Bind(llvPrimaryEthernet).For(v => v.Visibility).To(vm => vm.EthernetPrimaryActive).WithConversion(new MvxVisibilityValueConverter());
            llvPrimaryEthernet.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.PrimaryServer;
            var tvTransmitterViewPrimaryEthernet = (TextView)llvPrimaryEthernet.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewPrimaryEthernet).For(v => v.Text).To(vm => vm.EthernetPrimaryServer);
            
            // FindViewById returns null for an id absent from the layout, and the next call on the
            // container would then throw a NullReferenceException; the same holds for every
            // container looked up in this class.
            var llvBackupEthernet = this._view.FindViewById(Resource.Id.ll_transmitterBackupEthernet);
            bindingSet.Bind(llvBackupEthernet).For(v => v.Visibility).To(vm => vm.EthernetBackupActive).WithConversion(new MvxVisibilityValueConverter());
            llvBackupEthernet.FindViewById<TextView>(Resource.Id.highlight_summary_text_tv_title).Text = Strings.BackupServer;
            var tvTransmitterViewBackupEthernet = (TextView)llvBackupEthernet.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewBackupEthernet).For(v => v.Text).To(vm => vm.EthernetBackupServer);
        }

        /// <summary>
        /// Unlike the Ethernet rows, the cellular titles are bound to description properties
        /// instead of fixed strings, so the view model decides what each route is called;
        /// visibility still follows the active flags.
        /// </summary>
        private void InitCellularNetworkGroup(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            this._view.FindViewById<TextView>(Resource.Id.tv_cellularNetworkTitle).Text = Strings.CellularNetwork;
            var llvPrimaryCellular = this._view.FindViewById(Resource.Id.llv_transmitterPrimaryCellular);
            bindingSet.Bind(llvPrimaryCellular).For(v => v.Visibility).To(vm => vm.CellularPrimaryActive).WithConversion(new MvxVisibilityValueConverter());
            var primaryCellularTitle = (TextView)llvPrimaryCellular.FindViewById(Resource.Id.highlight_summary_text_tv_title);
            bindingSet.Bind(primaryCellularTitle).For(v => v.Text).To(vm => vm.CellularPrimaryDescription);
            var tvTransmitterViewPrimaryCellular = (TextView)llvPrimaryCellular.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewPrimaryCellular).For(v => v.Text).To(vm => vm.CellularPrimaryServer);

            var llvBackupCellular = this._view.FindViewById(Resource.Id.llv_transmitterBackupCellular);
            bindingSet.Bind(llvBackupCellular).For(v => v.Visibility).To(vm => vm.CellularBackupActive).WithConversion(new MvxVisibilityValueConverter());
            var backupCellularTitle = (TextView)llvBackupCellular.FindViewById(Resource.Id.highlight_summary_text_tv_title);
            bindingSet.Bind(backupCellularTitle).For(v => v.Text).To(vm => vm.CellularBackupDescription);
            var tvTransmitterViewBackupCellular = (TextView)llvBackupCellular.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewBackupCellular).For(v => v.Text).To(vm => vm.CellularBackupServer);
        }

        /// <summary>
        /// Follows the cellular pattern: titles are bound to description properties, values to
        /// phone numbers, and each row is collapsed by its own active flag.
        /// </summary>
        private void InitSmsModeGroup(MvxFluentBindingDescriptionSet<SummaryTransmitterView, SummaryTransmitterViewModel> bindingSet)
        {
            this._view.FindViewById<TextView>(Resource.Id.tv_smsModeTitle).Text = Strings.SmsMode;
            var llvPrimarySmsMode = this._view.FindViewById(Resource.Id.llv_primarySmsMode);
            bindingSet.Bind(llvPrimarySmsMode).For(v => v.Visibility).To(vm => vm.SmsModePrimaryActive).WithConversion(new MvxVisibilityValueConverter());
            var primarySmsModeTitle = (TextView)llvPrimarySmsMode.FindViewById(Resource.Id.highlight_summary_text_tv_title);
            bindingSet.Bind(primarySmsModeTitle).For(v => v.Text).To(vm => vm.SmsModePrimaryDescription);
            var tvTransmitterViewPrimarySmsMode = (TextView)llvPrimarySmsMode.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewPrimarySmsMode).For(v => v.Text).To(vm => vm.SmsModePrimaryPhoneNumber);

            var llvBackupSmsMode = this._view.FindViewById(Resource.Id.llv_backupSmsMode);
            bindingSet.Bind(llvBackupSmsMode).For(v => v.Visibility).To(vm => vm.SmsModeBackupActive).WithConversion(new MvxVisibilityValueConverter());
            var backupSmsModeTitle = (TextView)llvBackupSmsMode.FindViewById(Resource.Id.highlight_summary_text_tv_title);
            bindingSet.Bind(backupSmsModeTitle).For(v => v.Text).To(vm => vm.SmsModeBackupDescription);
            var tvTransmitterViewBackupSmsMode = (TextView)llvBackupSmsMode.FindViewById(Resource.Id.highlight_summary_text_tv_value);
            bindingSet.Bind(tvTransmitterViewBackupSmsMode).For(v => v.Text).To(vm => vm.SmsModeBackupPhoneNumber);
        }
    }
}
