/*
 * Builds and configures the app's dialog view models from a few arguments. AskUser creates a
 * ConfirmationDialogViewModel through the IoC container and fills its title, message, button
 * labels and default button according to the DialogType. It returns the model without showing it,
 * so the caller still has to navigate to it. ShowInfoDialog builds an InfoDialogViewModel and
 * awaits navigation to it through the supplied navigation service.
 */
using MvvmCross;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using Application.Core.MvvmApp.ViewModels;

namespace Application.Core.MvvmApp.Utils
{
	public static class DialogAssistant
    {
	    /// <summary>
	    /// The meaning of parameter depends on dialogType. RemoveItems needs a boxed int count.
	    /// ImportedConfiguration needs a string[] of at least two entries, and both firmware types
	    /// need a string[] of at least three. The other types ignore it. A type not handled in the
	    /// switch returns the model with only HostingModel set.
	    /// </summary>
	    public static ConfirmationDialogViewModel AskUser(DialogType dialogType, object parameter = null, MvvmCross.ViewModels.MvxViewModel hostModel = null)
	    {
			var viewModel = Mvx.IoCProvider.IoCConstruct<ConfirmationDialogViewModel>();
			// A null hostModel keeps whatever HostingModel the constructed model already has,
			// rather than clearing it.
			viewModel.HostingModel = hostModel ?? viewModel.HostingModel;

		    switch (dialogType)
		    {
			    case DialogType.RemoveItems:
				    // Every Actions array here has three entries with None in the middle. The
				    // first pairs with LabelAction1 and the last with LabelCancel, as the labels
				    // set in each case show.
				    viewModel.Actions = new[] { DialogResult.Ok, DialogResult.None, DialogResult.Cancel };
				    viewModel.DefaultAction1 = true;

				    // The cast throws unless parameter is a boxed int. A count of exactly 1 gets
				    // the singular title and no message; any other count gets the plural title and
				    // a message.
				    if ((int)parameter == 1)
				    {
					    viewModel.Title = Resources.Resource.RemovalConfirmationSingle;
					    viewModel.ConfirmationMessage = null;
				    }
				    else
				    {
					    viewModel.Title = Resources.Resource.RemovalConfirmation;
					    // For example, a parameter of 3 replaces "{0}" in the template with "3".
					    viewModel.ConfirmationMessage = Resources.Resource.RemoveElementsConfirmation.Replace("{0}", $"{parameter}");
				    }
				    viewModel.LabelAction1 = Resources.Resource.Remove;
				    viewModel.LabelCancel = Resources.Resource.Cancel2;
				    break;
			    case DialogType.YesNo:
				    viewModel.Actions = new[] { DialogResult.Yes, DialogResult.None, DialogResult.No };
				    viewModel.DefaultCancel = true;
				    viewModel.Title = "Yes?";
				    viewModel.ConfirmationMessage = "Yes or No?";
				    viewModel.LabelAction1 = Resources.Resource.Yes;
				    viewModel.LabelCancel = Resources.Resource.No1;
				    break;
			    case DialogType.DiscardCurrentConfiguration:
				    viewModel.Actions = new[] { DialogResult.DontSave, DialogResult.None, DialogResult.Cancel };
				    viewModel.DefaultAction1 = true;
				    viewModel.Title = Resources.Resource.SaveCurrentConfigurationHeader;
				    viewModel.LabelAction1 = Resources.Resource.Continue;
				    viewModel.LabelCancel = Resources.Resource.Cancel2;
				    viewModel.StaysOnTop = true;
				    break;
			    case DialogType.StopEventsListening:
				    viewModel.Actions = new[] { DialogResult.Stop, DialogResult.None, DialogResult.Cancel };
				    viewModel.DefaultAction1 = true;
				    viewModel.Title = Resources.Resource.DoYouWantToStopEventsListeningToTheFile;
			    	viewModel.LabelAction1 = Resources.Resource.Stop;
				    viewModel.LabelCancel = Resources.Resource.Cancel2;
				    viewModel.StaysOnTop = true;
				    break;
		    case DialogType.ImportedConfiguration:
				    // parameters[0] fills the title template. A non-null parameters[1] is appended
				    // after the "not loaded" text and a blank line; if it is null, no message is
				    // shown.
				    var parameters = parameter as string[];

				    // Only the close slot carries a real result, so this dialog offers only a
				    // Close button.
				    viewModel.Actions = new[] { DialogResult.None, DialogResult.None, DialogResult.Close };
				    viewModel.DefaultCancel = true;
				    viewModel.Title = Resources.Resource.ImportedConfigurationTemplate.Replace("{0}", parameters[0]);
				    viewModel.ConfirmationMessage = parameters[1] != null ? Resources.Resource.ImportedConfigurationNotLoaded + "\n\n" + parameters[1] : null;
				    viewModel.LabelCancel = Resources.Resource.Close;
				    break;
			    case DialogType.FirmwareIncompatibleConfiguration:
				    {
					    var compatibilityParams = parameter as string[];

					    viewModel.Actions = new[] { DialogResult.Ok, DialogResult.None, DialogResult.Cancel };
					    viewModel.DefaultCancel = true;
					    viewModel.Title = Resources.Resource.FirmwareOutdated;
					    // The three entries replace "{0}", "{1}" and "{2}" in order. Each Replace
					    // changes every occurrence of its placeholder.
					    viewModel.ConfirmationMessage = Resources.Resource.FirmwareCompatibilityTemplate
						    .Replace("{0}", compatibilityParams[0])
						    .Replace("{1}", compatibilityParams[1])
						    .Replace("{2}", compatibilityParams[2]);
					    viewModel.ErrorMessage = Resources.Resource.FirmwareOutdated;
					    viewModel.LabelAction1 = Resources.Resource.ContinueOperationAnyway;
					    viewModel.LabelCancel = Resources.Resource.Cancel1;
					    break;
				    }
			    case DialogType.FirmwareUpdateIncompatible:
				    {
					    var updateParams = parameter as string[];

					    viewModel.Actions = new[] { DialogResult.Ok, DialogResult.None, DialogResult.Cancel };
					    viewModel.DefaultCancel = true;
					    viewModel.Title = Resources.Resource.OperationNotRecommended;
					    viewModel.ConfirmationMessage = Resources.Resource.FirmwareDowngradeTemplate
						    .Replace("{0}", updateParams[0])
						    .Replace("{1}", updateParams[1])
						    .Replace("{2}", updateParams[2]);
					    viewModel.ErrorMessage = Resources.Resource.OperationNotRecommended;
					    viewModel.LabelAction1 = Resources.Resource.ContinueOperationAnyway;
					    viewModel.LabelCancel = Resources.Resource.Cancel1;
					    break;
				    }
		    }

		    return viewModel;
	    }

	    /// <summary>
	    /// state is tri-state, and exactly one flag ends up true: false (the default) marks an
	    /// error, null an alert and true success. The task completes when the navigation call
	    /// completes.
	    /// </summary>
	    public static async Task ShowInfoDialog(IMvxNavigationService navigationService, MvvmCross.ViewModels.MvxViewModel hostingModel, string message, string header, bool? state = false, bool displayConnection = true)
	    {
		    var viewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
		    viewModel.Title = header;
		    viewModel.InfoMessage = message;
		    viewModel.IsError = state.HasValue && !state.Value;
			viewModel.IsAlert = !state.HasValue;
		    viewModel.IsOk = state.HasValue && state.Value;
		    viewModel.DisplayConnectionButton = displayConnection;
		    viewModel.HostingModel = hostingModel;
		    await navigationService.Navigate(viewModel);
	    }
	}
}
