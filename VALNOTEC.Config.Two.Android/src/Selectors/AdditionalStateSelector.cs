/*
 * Chooses RecyclerView layouts. MonitorDeviceColoredText items get view type 1 and the
 * colored-text layout. Any other item gets -1, which maps to whatever ItemTemplateId the list was
 * given.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Selectors
{
    public class AdditionalStateSelector: IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object item)
        {
            if (item is MonitorDeviceColoredText)
            {
                return 1;
            }
            return -1;
        }

        public int GetItemLayoutId(int viewType)
        {
            if (viewType == 1)
            {
                return Resource.Layout.monitor_device_list_colored_text_view_item;
            }
            return ItemTemplateId;
        }
    }
}
