/*
 * Pairs any object with a bindable selection flag. Unlike the list-item wrapper, selecting this
 * wrapper changes nothing on its content.
 */
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels.Wrappers
{
    public class CheckableObjectWrapper : MvxNotifyPropertyChanged
    {
        #region Properties
        private object _content;

        private bool _isSelected;

        public object Content
        {
            get
            {
                return _content;
            }

            set
            {
                SetProperty(ref _content, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                SetProperty(ref _isSelected, value);
            }
        }
        #endregion
        #region Ctor
        /// <summary>
        /// The parameter hides the field of the same name, so this line assigns through the Content
        /// property and raises its change notification.
        /// </summary>
        public CheckableObjectWrapper(object _content)
        {
            Content = _content;
        }
        #endregion
    }
}
