/*
 * Binds one DayOfWeekModel to a ToggleButton found in the item view. The button shows the model's
 * ShortCut as its text in both states and its IsSelected value as the checked state. The model is
 * kept in a field so that a click can write the button's new checked state back into IsSelected.
 */
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters.DaysOfWeek.ViewHolders
{
    public class DayOfWeekModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        DayOfWeekModel _model;

        public ToggleButton Button { get; }

        public DayOfWeekModelViewHolder(global::Android.Views.View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            this.Button = view.FindViewById<ToggleButton>(Resource.Id.button);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem is DayOfWeekModel dayOfWeek is false)
            {
                return;
            }

            _model = dayOfWeek;

            Button.Click += ClickAction;
            Button.Checked = _model.IsSelected;
            Button.Text = dayOfWeek.ShortCut;
            Button.TextOn = dayOfWeek.ShortCut;
            Button.TextOff = dayOfWeek.ShortCut;
        }

        /// <summary>
        /// Android toggles the button before the click listener runs, so Checked already holds the
        /// new state here.
        /// </summary>
        void ClickAction(object sender, System.EventArgs e)
        {
            _model.IsSelected = Button.Checked;
        }
    }
}
