/*
 * Adapter callbacks for moving a list item between positions or dismissing one.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    public interface IItemTouchHelperAdapter
    {
        bool OnItemMove(int fromPosition, int toPosition);

        void OnItemDismiss(int position);
    }
}
