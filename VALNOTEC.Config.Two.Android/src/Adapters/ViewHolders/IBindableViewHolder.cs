/*
 * Lets an adapter hand any list item to a holder, which checks the item's type itself.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    public interface IBindableViewHolder
    {
        void OnBindListItem(object listItem);
    }
}
