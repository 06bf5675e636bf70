/*
 * Listener that is told which holder should start being dragged.
 */
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    public interface IOnStartDragListener
    {
        void OnStartDrag(RecyclerView.ViewHolder viewHolder);
    }
}
