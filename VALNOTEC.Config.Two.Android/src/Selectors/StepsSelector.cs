/*
 * Chooses RecyclerView layouts. ProgressStep items get view type 1 and the progress-step layout.
 * Every other item falls back to the ItemTemplateId set on the selector, so lists can mix steps
 * with ordinary rows.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using Application.Core.MvvmApp.Models;

namespace VALNOTEC.Config.Two.Android.Selectors
{
    public class StepsSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object item)
        {
            //Dla innych typów zwraca -1 żeby użyć ->  ItemTemplateId
            if (item is ProgressStep)
            {
                return 1;
            }
            return -1;
        }

        public int GetItemLayoutId(int viewType)
        {
            if (viewType == 1)
            {
                return Resource.Layout.monitor_device_progress_steps_item;
            }
            return ItemTemplateId;
        }
    }
}
