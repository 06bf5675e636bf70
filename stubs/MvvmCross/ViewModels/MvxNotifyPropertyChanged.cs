// Stand-in for MvvmCross: property change notification base (MvvmCross.ViewModels.MvxNotifyPropertyChanged).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged synchronously on the calling thread.
    /// </summary>
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected IMvxMainThreadAsyncDispatcher AsyncDispatcher => MvxMainThreadAsyncDispatcher.Current;

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            AsyncDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            if (!(body is MemberExpression member))
            {
                throw new ArgumentException("Expression must be a property access", nameof(property));
            }
            return RaisePropertyChanged(member.Member.Name);
        }

        public virtual Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            // By default MvvmCross marshals this event onto the main thread through the dispatcher
            // and lets the property change be intercepted first. Here handlers run on the calling
            // thread before the completed task is returned.
            PropertyChanged?.Invoke(this, changedArgs);
            return Task.CompletedTask;
        }

        /// <summary>
        /// An empty property name tells listeners that every property may have changed.
        /// </summary>
        public virtual Task RaiseAllPropertiesChanged()
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }
    }
}
