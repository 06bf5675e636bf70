/*
 * Shared UI state for the app (firmware update in progress, current configuration name, whether
 * the control panel or event history is open), plus dispatch to the main thread. The nested
 * Expander class propagates the "selected" mark up a tree of group expanders.
 */
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.Base;
using System;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.Utils
{
    public static class WindowHelper
    {
        public static bool FirmwareUpdating { get; set; }
        public static string CurrentConfigName { get; set; } = Resource.New2;


        public static bool ControlPanelOpened { get; set; }
        public static bool EventsHistoryOpened { get; set; }

        /// <summary>
        /// Queues the action on the main thread through the MvvmCross dispatcher and does not wait
        /// for it. The returned task is discarded, so exceptions from the action are not seen by
        /// the caller. A null action is tolerated.
        /// </summary>
        public static void ExecuteOnGuiThread(Action action)
        {
            Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(() => action?.Invoke());
        }

        public static class Expander
        {
            /// <summary>
            /// Each call updates the sender's parent expander and then recurses with that parent's
            /// own parent. The walk stops at a node whose parent is not a group expander; that
            /// node, if it is itself an expander, is recomputed from its child expanders.
            /// ExtraInfoRight is set to Resource.Selected or cleared to empty.
            /// </summary>
            public static void UpdateParentExtraInfo(ListItemModel sender, Func<ComboBoxListItemModel, bool> extraInfoMatching)
            {
                if (sender != null)
                {
                   
                    if (sender.Parent is GroupExpanderListItemModel parent)
                    {
                        var parentComboBoxItems = parent.Items.OfType<ComboBoxListItemModel>();
                        var parentExpanderItems = parent.Items.OfType<GroupExpanderListItemModel>();
                        // When a group holds both combo boxes and expanders, only the combo boxes
                        // are checked. A group with neither keeps its current text.
                        if (parentComboBoxItems.Any())
                        {
                            parent.ExtraInfoRight = parentComboBoxItems.Any(cb => extraInfoMatching(cb)) ? Resource.Selected : string.Empty;
                        }
                        else if (parentExpanderItems.Any())
                        {
                            parent.ExtraInfoRight = parentExpanderItems.Any(ge => !string.IsNullOrEmpty(ge.ExtraInfoRight)) ? Resource.Selected : string.Empty;
                        }

                        UpdateParentExtraInfo(parent.Parent, extraInfoMatching);
                    }
                    else if(sender is GroupExpanderListItemModel expander)
                    {
                        expander.ExtraInfoRight = expander.Items.OfType<GroupExpanderListItemModel>().Any(ge => !string.IsNullOrEmpty(ge.ExtraInfoRight)) ? Resource.Selected : string.Empty;
                    }
                }
            }
        }

    }
}
