/*
 * Base bindable list row built on MvxNotifyPropertyChanged, holding text, info, visibility,
 * enabled and validity flags, child items, a parent and free extra data. Visibility cascades down
 * the Items tree. ChangeStateAction is pre-wired to call ChangeStateActionWithCaller with this
 * row, so listeners can learn which row changed.
 */
using System;
using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class ListItemModel : MvxNotifyPropertyChanged, IExpandedVisibilityListItem
    {
        string _text;
        string _info;
        protected bool _isVisible;
        bool _isVisibleExpanded;
        bool _isEnabled;
        IList<ListItemModel> _items;
        bool _isValid;
        ListItemModel _parent;

        //actions.
        public Action ChangeStateAction { get; set; }

        public Action<ListItemModel> ChangeStateActionWithCaller { get; set; }

        public string Text { get => _text; set => SetProperty(ref _text, value); }

        public string Info { get => _info; set => SetProperty(ref _info, value); }

        public virtual bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                // Visibility cascades: each child's setter repeats this step for its own children.
                SetProperty(ref _isVisible, value);

                if (Items != null)
                    foreach (var item in Items)
                        item.IsVisible = value;
            }
        }

        public bool IsVisibleExpanded { get => _isVisibleExpanded; set => SetProperty(ref _isVisibleExpanded, value); }

        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }

        public IList<ListItemModel> Items { get => _items; set => SetProperty(ref _items, value); }

        /// <summary>
        /// Defaults to true; subclasses may override it.
        /// </summary>
        public virtual bool Validates => true;

        public bool IsValid { get => _isValid; set => SetProperty(ref _isValid, value); }

        public virtual ListItemModel Parent { get => _parent; set => SetProperty(ref _parent, value); }

        public int Id { get; set; }

        public object ExtraData { get; set; }

        public ListItemModel()
        {
            IsVisibleExpanded = true;
            // Items is still null here, so this first assignment reaches no children.
            IsVisible = true;
            IsValid = true;
            IsEnabled = true;
            Items = new List<ListItemModel>();
            // Replacing ChangeStateAction with = drops this forwarding; subscribe with += to keep
            // ChangeStateActionWithCaller working.
            ChangeStateAction += () => { ChangeStateActionWithCaller?.Invoke(this); };
        }

        public virtual string ToSearchingString()
        {
            // Gives "Text (Info)" when Info is set, otherwise Text or an empty string.
            if(!string.IsNullOrEmpty(Info))
                return $"{Text} ({Info})";
            return Text ?? "";
        }

        public ListItemModel ShallowCopy()
        {
            // MemberwiseClone shares the Items list and the delegates. The forwarding lambda still
            // passes the original row, not the copy, to ChangeStateActionWithCaller.
            return MemberwiseClone() as ListItemModel;
        }
    }
}
