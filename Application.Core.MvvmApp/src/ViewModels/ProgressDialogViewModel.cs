/*
 * Holds the state of a multi-step progress dialog: step list, current step, percentage, error text
 * and which buttons show. Initialize subscribes to ConnectionSettingsSavedMessage, and the
 * overridden CloseCommand unsubscribes, so the dialog must be closed through CloseCommand to end
 * the subscription. After an error, the user can open connection settings; saving them triggers
 * RetryCommand, which resets every step and invokes RetryAction when both the steps and the action
 * are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Domain.Device;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.ViewModels
{
    public class ProgressDialogViewModel : BaseDialogViewModel
	{
		public Action RetryAction { get; set; }

		public bool IsIndeterminate
		{
			// The bar is indeterminate only while the current step's ParamAsBool is true and no
			// error text is set. Because of this, the CurrentStep and ErrorText setters raise
			// change notification for this property.
			get { return  CurrentStep is { ParamAsBool: true } && string.IsNullOrEmpty(ErrorText); }
		}

		public int Progress
		{
			get => _progress;
			set => SetProperty(ref _progress, value);
		}

		public UniversalValue CurrentStep
		{
			get => _currentStep;
			set
			{
				SetProperty(ref _currentStep, value);

				// This also updates the step list, so Steps is raised as well to refresh the step
				// display.
				_steps.SetCurrentStep(value);

				RaisePropertyChanged(() => Steps);
				RaisePropertyChanged(() => IsIndeterminate);
			}
		}

		public IList<ProgressStep> Steps
		{
			get => _steps;
			set => SetProperty(ref _steps, value);
		}

		public string CancelText
		{
			get => _cancelText;
			set => SetProperty(ref _cancelText, value);
		}

		public bool CannotCancel
		{
			get => _cannotCancel;
			set => SetProperty(ref _cannotCancel, value);
		}

		public bool ShowRetry
		{
			get => _showRetry;
			set => SetProperty(ref _showRetry, value);
		}

		public string ErrorText
		{
			get => _errorText;
			set
			{
				SetProperty(ref _errorText, value);
				RaisePropertyChanged(() => IsIndeterminate);
			}
		}

		public bool DisplayConnectionButton
		{
			get => _displayConnectionButton;
			set => SetProperty(ref _displayConnectionButton, value);
		}

		public bool IsWorking { get; set; }
		public int? Mode
		{
			get => _mode;
			set => SetProperty(ref _mode, value);
		}

		public event Action OnClosed;

		private int _progress;
		private UniversalValue _currentStep;
		private IList<ProgressStep> _steps;
		private string _cancelText;
		private bool _cannotCancel;
		private bool _showRetry;
		private string _errorText;
		private bool _displayConnectionButton;
		private int? _mode;
		private MvxSubscriptionToken _connectionSettingsToken;

		public override Task Initialize()
		{
			var task = base.Initialize();

			// The subscription uses a strong reference, so the messenger keeps this model alive
			// until CloseCommand unsubscribes.
			_connectionSettingsToken = _messenger.SubscribeOnMainThread<ConnectionSettingsSavedMessage>(ConnectionSettingsSaved, MvxReference.Strong);

			return task;
		}

		public void SetVisibilityForDevice(IDevice device)
		{
			foreach (var step in Steps)
			{
				step.SetVisibilityForDevice(device);
			}
		}

		private void ConnectionSettingsSaved(ConnectionSettingsSavedMessage obj)
		{
			if (Steps != null && RetryAction != null)
				RetryCommand();
		}

		public override Task CloseCommand()
		{
			_messenger.Unsubscribe<ConnectionSettingsSavedMessage>(_connectionSettingsToken);

			return base.CloseCommand();
		}

		/// <summary>
		/// Cancelling the token always happens. The dialog closes right away and raises OnClosed
		/// only when IsWorking is false; otherwise it stays open.
		/// </summary>
		public async void CancelCommand()
		{
			ShowRetry = false;

			TokenSource?.Cancel();

			if (!IsWorking)
			{
				await CloseCommand();
				OnClosed?.Invoke();
			}
		}

		public void RetryCommand()
		{
			Reset();
			RetryAction?.Invoke();
		}

		/// <summary>
		/// Clears the error and per-step state and makes the first step current. Steps must be
		/// non-empty, because First throws on an empty list.
		/// </summary>
		public void Reset()
		{
			ErrorText = string.Empty;
			DisplayConnectionButton = false;

			foreach (var step in Steps)
			{
				step.IsCurrent = false;
				step.IsDone = false;
				step.IsFailed = false;
				step.SetVisibilityForDevice(null);
			}

			Steps.First().IsCurrent = true;
			Progress = 0;
		}

		public void DisplayErrorInfo(string message, bool displayConnection = true)
		{
			ErrorText = message;
			DisplayConnectionButton = displayConnection;
		}

		public async void ShowConnectionSettingsCommand()
		{
			_messenger.Publish(new DoEventsMessage(this));

			var viewModel = (BaseDialogViewModel)Mvx.IoCProvider.Resolve<IConnectionSettingsViewModel>();
			await _navigationService.Navigate(viewModel);
		}

		/// <summary>
		/// SingleOrDefault throws if two steps share the type. A type with no step is ignored.
		/// </summary>
		public void SkipStep(UniversalValue stepType)
		{
			var step = Steps.SingleOrDefault(e => e.Type == stepType);

			if(step == null)
				return;

			step.IsEnable = false;
		}
	}
}
