// Stand-in for MvvmCross: the messenger hub (MvvmCross.Plugin.Messenger.IMvxMessenger / MvxMessengerHub).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    /// <summary>
    /// MvvmCross's IMvxMessenger also has SubscribeOnThreadPoolThread, the HasSubscriptionsFor and
    /// CountSubscriptionsFor queries, tag lookups and RequestPurge. This stub's interface has none
    /// of them.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>
    /// Delivers synchronously, on the publishing thread, to the subscribers of the message's exact
    /// type. Weak subscriptions hold their action's target weakly and are dropped once it is gone.
    /// </summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, Dictionary<Guid, Func<object, bool>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Func<object, bool>>>();

        /// <summary>
        /// The tag argument is ignored here and in SubscribeOnMainThread. MvvmCross instead keeps
        /// the tag with the subscription so that subscriptions can be counted and looked up by tag.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add<TMessage>(deliveryAction, reference, deliveryAction);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            var weakOrStrong = CreateAction(deliveryAction, reference);
            Func<object, bool> onMainThread = message =>
            {
                if (!weakOrStrong.IsAlive)
                {
                    return false;
                }
                MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => weakOrStrong.Invoke(message));
                return true;
            };
            return Add<TMessage>(onMainThread, deliveryAction);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            Remove(typeof(TMessage), mvxSubscriptionId.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // Publishing through the base type would reach nobody; the runtime type is used then.
            var messageType = typeof(TMessage) == typeof(MvxMessage) ? message.GetType() : typeof(TMessage);
            List<KeyValuePair<Guid, Func<object, bool>>> targets;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(messageType, out var byId))
                {
                    return;
                }
                targets = byId.ToList();
            }

            foreach (var target in targets)
            {
                if (!target.Value(message))
                {
                    Remove(messageType, target.Key);
                }
            }
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, object keepAlive)
        {
            var action = CreateAction(deliveryAction, reference);
            return Add<TMessage>(message =>
            {
                if (!action.IsAlive)
                {
                    return false;
                }
                action.Invoke(message);
                return true;
            }, keepAlive);
        }

        private MvxSubscriptionToken Add<TMessage>(Func<object, bool> deliver, object keepAlive)
        {
            var id = Guid.NewGuid();
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var byId))
                {
                    _subscriptions[typeof(TMessage)] = byId = new Dictionary<Guid, Func<object, bool>>();
                }
                byId[id] = deliver;
            }
            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), keepAlive);
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_subscriptions)
            {
                if (_subscriptions.TryGetValue(messageType, out var byId))
                {
                    byId.Remove(id);
                }
            }
        }

        private static DeliveryAction CreateAction<TMessage>(Action<TMessage> deliveryAction, MvxReference reference)
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException(nameof(deliveryAction));
            }
            return reference == MvxReference.Strong || deliveryAction.Target == null
                ? StrongAction(deliveryAction)
                : WeakAction<TMessage>(new WeakReference(deliveryAction.Target), deliveryAction.GetMethodInfo());
        }

        private static DeliveryAction StrongAction<TMessage>(Action<TMessage> deliveryAction)
        {
            return new DeliveryAction(() => true, message => deliveryAction((TMessage)message));
        }

        // Kept apart from the strong case so that no closure here captures the action itself.
        private static DeliveryAction WeakAction<TMessage>(WeakReference target, MethodInfo method)
        {
            return new DeliveryAction(() => target.IsAlive, message =>
            {
                var alive = target.Target;
                if (alive != null)
                {
                    ((Action<TMessage>)Delegate.CreateDelegate(typeof(Action<TMessage>), alive, method))((TMessage)message);
                }
            });
        }

        private class DeliveryAction
        {
            private readonly Func<bool> _isAlive;
            private readonly Action<object> _invoke;

            public DeliveryAction(Func<bool> isAlive, Action<object> invoke)
            {
                _isAlive = isAlive;
                _invoke = invoke;
            }

            public bool IsAlive => _isAlive();

            public void Invoke(object message) => _invoke(message);
        }
    }
}
