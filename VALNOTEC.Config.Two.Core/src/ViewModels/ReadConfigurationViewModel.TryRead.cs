using System;
using System.Threading.Tasks;
using Application.Core.Exceptions;
using Application.Core.Services.OsmCommandClient;
using Application.Core.MvvmApp.ViewModels;
using Resources = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public partial class ReadConfigurationViewModel
    {
        /// <summary>
        /// Runs one read (the configuration, or the smart device named by _smartDeviceReadId) and
        /// returns true when it completes. A rejected code, a blocked device, a wrong relay
        /// password or the OSM data the relay asks for (first try) starts the read again,
        /// so the next prompt opens in its error state; other
        /// failures are shown in the progress dialog and return false. A cancelled read returns
        /// false without an error text.
        /// </summary>
        private async Task<bool> TryReadConfiguration(ProgressDialogViewModel viewModel, bool smartDevice = false)
        {
            var token = viewModel.TokenSource.Token;
            try
            {
                if (smartDevice)
                {
                    ReadSmartDevice(viewModel, token);
                }
                else
                {
                    ReadConfiguration(viewModel, token);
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
                return await TryReadConfiguration(viewModel, smartDevice);
            }
            catch (DeviceTemporarilyBlockedException e)
            {
                _logger.Error($"Device temporarily blocked {e}");
                _codeError = true;
                _deviceTemporarilyBlocked = true;
                return await TryReadConfiguration(viewModel, smartDevice);
            }
            catch (WrongOsmPaswordException e)
            {
                _logger.Error($"Wrong relay server password {e}");
                return await TryReadConfiguration(viewModel, smartDevice);
            }
            catch (OsmConnectionDataException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Wrong OSM data {e}");
                return await TryReadConfiguration(viewModel, smartDevice);
            }
            catch (WrongDeviceTypeException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Wrong device type [{e.CorrectType} - {e.WrongType}] {e}");
                viewModel.DisplayErrorInfo(Resources.WrongDeviceType, true);
            }
            catch (NotSupportedDeviceException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Device not supported {e}");
                viewModel.DisplayErrorInfo(Resources.DeviceNotSupported, true);
            }
            catch (SerialPortException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Cannot start connection on selected port {e}");
                viewModel.DisplayErrorInfo(Resources.PortConnectionFailed, true);
            }
            catch (ConnectionException e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Connection failed {e}");
                viewModel.DisplayErrorInfo(Resources.ConnectionFailed, true);
            }
            catch (Exception e)
            {
                if (token.IsCancellationRequested) return false;
                _logger.Error($"Problem with reading configuration {e}");
                viewModel.DisplayErrorInfo(Resources.ProblemWithReadingConfiguration, true);
            }

            return false;
        }
    }
}
