/*
 * Holder callbacks for when its item becomes selected and when that state is cleared.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    public interface IItemTouchHelperViewHolder
    {
        void OnItemSelected();

        void OnItemClear();
    }
}
