/*
 * Android version of the add zone or device dialog. It only passes its services and data context
 * to the base view model.
 */
using Application.Core.DataContext;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public class AddZoneOrDeviceDialogAndroidViewModel : AddZoneOrDeviceDialogBaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Takes the input, output, tag, wireless device and remote controller services plus the
        /// data context, and forwards them to the base.
        /// </summary>
        public AddZoneOrDeviceDialogAndroidViewModel(
            IInputService inputService,
            IWiredOutputService wiredOutputService,
            ISmartTagService smartTagService,
            IWirelessDeviceService wirelessDeviceService,
            IDataContext context,
            IRemoteControllerService remoteControllerService) : base(
            inputService,
            wiredOutputService,
            smartTagService,
            wirelessDeviceService,
            context,
            remoteControllerService)
        {
        }

        #endregion
    }
}
