/*
 * Holds one trigger row: a checkable list item wrapper, the ZwEvent the row edits, and delegates
 * that produce its title and detail text. Text and DetailText call the delegates on every read and
 * fall back to "Header" or "Detail" when no delegate is set.
 */
using System;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.Tcl.Domain.Events.Types.Zw;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceTriggerObservable : MvxNotifyPropertyChanged
    {

        #region Properties

        #region Private fields

        private CheckableListItemWrapper _listItemModel;
        private ZwEvent _zwEvent;

        #endregion

        #region Public properties

        public CheckableListItemWrapper ListItemModel
        {
            get => _listItemModel;
            set => SetProperty(ref _listItemModel, value);
        }

        public ZwEvent ZwEvent
        {
            get => _zwEvent;
            set => SetProperty(ref _zwEvent, value);
        }

        /// <summary>
        /// Changing what a delegate returns raises no notification by itself; only the
        /// ListItemModel and ZwEvent setters notify.
        /// </summary>
        public Func<string> TextFunc { get; set; }

        public Func<string> DetailTextFunc { get; set; }

        public string Text => TextFunc != null ? TextFunc() : "Header";

        public string DetailText => DetailTextFunc != null ? DetailTextFunc() : "Detail";

        #endregion

        #endregion


    }
}
