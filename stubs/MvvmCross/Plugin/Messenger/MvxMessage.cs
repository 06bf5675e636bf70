// Stand-in for MvvmCross: messenger messages, references and tokens (MvvmCross.Plugin.Messenger).
using System;
using System.Threading;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    /// <summary>
    /// Keeps its subscription's delivery action alive (so weak subscriptions live as long as the
    /// token); Dispose unsubscribes once.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action _disposeMe;
        private readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            Interlocked.Exchange(ref _disposeMe, null)?.Invoke();
        }
    }
}
