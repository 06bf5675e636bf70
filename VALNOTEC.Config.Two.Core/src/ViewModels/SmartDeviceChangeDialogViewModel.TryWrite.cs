using System;
using System.Threading.Tasks;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public partial class SmartDeviceChangeDialogViewModel
    {
        /// <summary>
        /// Runs the task this dialog was prepared for: pairing or unpairing when ControlMode asks
        /// for it, otherwise removing or refreshing the smart devices. A rejected code or a
        /// blocked device starts the task again so the next prompt shows its error state; other
        /// failures are shown in the dialog and return false.
        /// </summary>
        private async Task<bool> TryWriteCommand()
        {
            var token = TokenSource.Token;
            try
            {
                if (ControlMode == SnapL_ControlPanelMode.PairSmart || ControlMode == SnapL_ControlPanelMode.UnpairSmart)
                {
                    WritePairUnpair();
                }
                else if (_connectionMode == ConnectionTaskType.RemoveDevices)
                {
                    WriteRemoveDevices();
                }
                else
                {
                    WriteRefreshDevices();
                }
                return true;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (WrongCodeException e)
            {
                _logger.Error($"Wrong code {e}");
                _codeError = true;
                return await TryWriteCommand();
            }
            catch (DeviceTemporarilyBlockedException e)
            {
                _logger.Error($"Device temporarily blocked {e}");
                _codeError = true;
                _deviceTemporarilyBlocked = true;
                return await TryWriteCommand();
            }
            catch (WrongOsmPaswordException e)
            {
                _logger.Error($"Wrong relay server password {e}");
                return await TryWriteCommand();
            }
            catch (SerialPortException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Cannot start connection on selected port {e}");
                DisplayErrorInfo(Resource.PortConnectionFailed);
            }
            catch (ConnectionException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Connection failed {e}");
                DisplayErrorInfo(Resource.ConnectionFailed);
            }
            catch (Exception e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Problem with smart devices {e}");
                DisplayErrorInfo(Resource.ProblemWithWritingConfiguration);
            }

            return false;
        }
    }
}
