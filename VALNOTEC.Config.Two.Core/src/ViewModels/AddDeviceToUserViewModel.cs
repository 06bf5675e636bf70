/*
 * Lists smart tags and remote controllers as checkable rows, checking those already assigned to
 * CallerUser, and closes the dialog with the devices still checked. Prepare fills DevicesListGroup
 * and a device-to-row map that AddCommand filters.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddDeviceToUserViewModel : BaseDialogViewModel<IEnumerable<Object>, IEnumerable<Object>>
    {
        #region -----DevicesListGroup-----
        private IList<ListItemModel> _devicesListGroup;

        public IList<ListItemModel> DevicesListGroup
        {
            get
            {
                return _devicesListGroup;
            }
            set
            {
                SetProperty(ref _devicesListGroup, value);
            }
        }
        #endregion
        public Application.Core.Domain.Users.IUser CallerUser { get; set; } = null;

        /// <summary>
        /// Keyed by the device itself so the result holds devices, not rows; a device appearing
        /// twice in the parameter makes Add throw.
        /// </summary>
        Dictionary<Object, CheckableListItemModel> _checkingDevices = null;
        public override void Prepare(IEnumerable<Object> parameter)
        {
            Title = Application.Core.Resources.Resource.DevicesList;
            DevicesListGroup = new List<ListItemModel>();

            _checkingDevices = new Dictionary<object, CheckableListItemModel>();

            foreach (var device in parameter)
            {
                var model = new CheckableListItemModel() { Text = device.ToString() };

                if (device is ISmartTag tag)
                {
                    // Compared with ==; if CallerUser is left null, every tag with no user shows
                    // as checked.
                    model.Checked = tag.User == CallerUser;
                    _checkingDevices.Add(tag, model);
                }
                else if(device is IRemoteController remote)
                {
                    model.Checked = remote.User == CallerUser;
                    _checkingDevices.Add(remote, model);
                }
                else
                {
                    // Other object types get no row and can never be returned.
                    continue;
                }

                DevicesListGroup.Add(model);
            }
        }

        public async void AddCommand()
        {
            // Deferred query: the Checked flags are read when the result is enumerated.
            var checkeds = _checkingDevices.Where(kv => kv.Value.Checked).Select(kv => kv.Key);
            await CloseCommand(checkeds);
        }
    }
}
