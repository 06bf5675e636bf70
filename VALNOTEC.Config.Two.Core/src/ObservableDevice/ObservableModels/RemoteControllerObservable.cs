/*
 * Wraps a remote-controller domain object in a property-change-notifying model for the UI, built
 * on UserAssignableDeviceObservable, which receives the controller and the user list. The
 * constructor takes the controller's button-function array by reference. It reads button image
 * names only when the wrapped wireless device is a RemoteController. Clone passes this observable
 * to RemoteControllerFactory to build the copy.
 */
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Models;
using System.Collections.Generic;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.WirelessDevices.RemoteControllers;
using Application.Core.Factories;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class RemoteControllerObservable : UserAssignableDeviceObservable, IRemoteController
    {
        #region Properties

        private UniversalValue[] _buttonFunctions;

        public UniversalValue[] ButtonFunctions
        {
            get => _buttonFunctions;
            set => SetProperty(ref _buttonFunctions, value);
        }

        public IList<string> ButtonImageNames { get; }

        /// <summary>
        /// Each instance starts in the Remote group, with the title taken from the enum's
        /// description.
        /// </summary>
        public override ModelGroup Group { get; set; } = new ModelGroup()
        {
            GroupId = (int)ViewModels.GroupType.Remote,
            GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.Remote)
        };


        #endregion

        public RemoteControllerObservable(
            IRemoteController remoteController,
            ICollection<IUser> users) : base(remoteController, users)
        {
            ButtonFunctions = remoteController.ButtonFunctions;
            // The as cast yields null for any other wireless device type, so ButtonImageNames is
            // then null; it has no setter, so it stays fixed after construction.
            ButtonImageNames = (remoteController.WirelessDevice as Application.Core.Domain.WirelessDevices.RemoteControllers.RemoteController)?.ButtonsImageNames;
        }

        public override object Clone()
        {
            return RemoteControllerFactory.GetRemoteController(this);
        }
    }
}
