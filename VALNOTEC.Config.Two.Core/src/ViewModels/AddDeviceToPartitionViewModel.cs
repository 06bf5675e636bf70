/*
 * Shows inputs and outputs as checkable rows, each pre-checked when the device's partition flag
 * for CallerPartition is true, and closes with the devices left checked. Prepare builds the rows
 * and a device-to-row map that AddCommand filters. CallerPartition must be set before Prepare,
 * whose first step reads its Id.
 */
using MvvmCross.Plugin.Messenger;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddDeviceToPartitionViewModel : BaseDialogViewModel<IEnumerable<Object>, IEnumerable<Object>>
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
        public Application.Core.Domain.Partitions.IPartition CallerPartition { get; set; } = null;

        /// <summary>
        /// Keyed by the device so the result holds devices, not rows; the same device appearing
        /// twice makes Add throw.
        /// </summary>
        private Dictionary<Object, CheckableListItemModel> _checkingDevices = null;
        public override void Prepare(IEnumerable<Object> parameter)
        {
            short partitionId = CallerPartition.Id;

            Title = Application.Core.Resources.Resource.DevicesList;
            DevicesListGroup = new List<ListItemModel>();

            _checkingDevices = new Dictionary<object, CheckableListItemModel>();

            foreach (var input in parameter)
            {
                var model = new CheckableListItemModel() { Text = input.ToString() };

                if(input is IInput inp)
                {
                    // A missing partition counts as unchecked: Partitions {3: true} checks the row
                    // for partition 3 but not for 5.
                    model.Checked = inp.Partitions.ContainsKey(partitionId) && inp.Partitions[partitionId];
                    _checkingDevices.Add(inp, model);
                }
                else if (input is IOutput output)
                {
                    model.Checked = output.Partitions.ContainsKey(partitionId) && output.Partitions[partitionId];
                    _checkingDevices.Add(output, model);
                }
                else
                {
                    // Objects that are neither inputs nor outputs get no row and are never
                    // returned.
                    continue;
                }

                DevicesListGroup.Add(model);
            }
        }

        public async void AddCommand()
        {
            // Lazy query: the Checked flags are read when the result is enumerated.
            var checkeds = _checkingDevices.Where(kv => kv.Value.Checked).Select(kv => kv.Key);
            await CloseCommand(checkeds);
        }
    }
}
