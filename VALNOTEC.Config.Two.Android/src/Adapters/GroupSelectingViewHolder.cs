/*
 * Wraps a row's own holder in a frame that adds a checkbox and a shadow overlay for selection.
 * Both start as Gone, and Show and Hide switch them together. Binding passes to the inner holder
 * only when it implements IBindableViewHolder; otherwise nothing is bound.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters
{
	public class GroupSelectingViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		public View Shadow { get; private set; }
		public CheckBox CheckBox { get; private set; }
		/// <summary>
		/// The holder built for the inner content view; callers reach row-specific views through
		/// it.
		/// </summary>
		public RecyclerView.ViewHolder SubViewHolder { get; private set; }

		public GroupSelectingViewHolder(View view, RecyclerView.ViewHolder subViewHolder) : base(view)
		{
			SubViewHolder = subViewHolder;

			Shadow = view.FindViewById<View>(Resource.Id.shadow);
			Shadow.Visibility = ViewStates.Gone;

			CheckBox = view.FindViewById<CheckBox>(Resource.Id.checkbox);
			CheckBox.Visibility = ViewStates.Gone;
		}

		public void OnBindListItem(object listItem)
		{
			if (SubViewHolder is IBindableViewHolder bindableViewHolder)
			{
				bindableViewHolder.OnBindListItem(listItem);
			}
		}

		public void Show()
		{
			CheckBox.Visibility = ViewStates.Visible;
			Shadow.Visibility = ViewStates.Visible;
		}

		public void Hide()
		{
			CheckBox.Visibility = ViewStates.Gone;
			Shadow.Visibility = ViewStates.Gone;
		}
	}
}
