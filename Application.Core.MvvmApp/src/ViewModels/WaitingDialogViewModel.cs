/*
 * Dialog model with one bindable text for the current waiting step.
 */
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.ViewModels
{
	public class WaitingDialogViewModel : BaseDialogViewModel
	{
		public string CurrentStep
		{
			get => _currentStep;
			set => SetProperty(ref _currentStep, value);
		}

		private string _currentStep;
	}
}
