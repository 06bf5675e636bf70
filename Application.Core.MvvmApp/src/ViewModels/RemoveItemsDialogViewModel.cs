/*
 * Confirmation dialog for removing items. It takes the item count as input and returns true when
 * the user confirms. A count of 1 gets the singular title and no message; any other count gets the
 * plural title and a message with the count filled in.
 */
namespace Application.Core.MvvmApp.ViewModels
{
    public class RemoveItemsDialogViewModel : BaseDialogViewModel<int, bool>
    {
	    public string ConfirmationMessage
	    {
		    get => _confirmationMessage;
		    set => SetProperty(ref _confirmationMessage, value);
	    }

	    private string _confirmationMessage;

	    public override void Prepare(int parameter)
	    {
		    if (parameter == 1)
		    {
			    Title = Resources.Resource.RemovalConfirmationSingle;
			    _confirmationMessage = null;
		    }
		    else
		    {
			    Title = Resources.Resource.RemovalConfirmation;
			    _confirmationMessage = Resources.Resource.RemoveElementsConfirmation.Replace("{0}", $"{parameter}");
		    }
	    }

	    public async void OpenCommand()
	    {
		    await CloseCommand(true);
	    }
			}
}
