/*
 * Contract for view models tracking added and removed items, a saved index and selection changes.
 */
namespace Application.Core.MvvmApp.ViewModels
{
    public interface IAddRemoveModel
    {
        bool AddedItem { get; set; }

        bool RemovedItem { get; set; }

        int SavedIndex { get; set; }

        bool IsMultiList { get; set; }

        void ChangeSelectedItem(BaseViewModel viewModel);
    }
}
