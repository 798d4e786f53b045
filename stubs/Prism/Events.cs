// Prism 4 stand-in: the event aggregator through which 006's and 010's view models talk
// (IEventAggregator, EventAggregator, CompositePresentationEvent<T>, ThreadOption).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class EventBase
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Holds one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// An event with a payload. Unless keepSubscriberReferenceAlive is set, a subscription holds its
    /// subscriber weakly (as Prism does) and ends when the subscriber is collected.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private class Subscription
        {
            public object Target;
            public MethodInfo Method;
            public ThreadOption ThreadOption;
            public Predicate<TPayload> Filter;

            public Action<TPayload> GetAction()
            {
                var reference = Target as WeakReference;
                object target = reference == null ? Target : reference.Target;
                if (target == null && !Method.IsStatic)
                {
                    return null;
                }
                return (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, Method);
            }
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            Subscribe(action, threadOption, false);
        }

        public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// This stub returns nothing and has no Unsubscribe, where Prism 4 returns a
        /// SubscriptionToken that can be passed back to unsubscribe.
        /// </summary>
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            var subscription = new Subscription
            {
                Target = keepSubscriberReferenceAlive || action.Target == null ? action.Target : new WeakReference(action.Target),
                Method = action.Method,
                ThreadOption = threadOption,
                Filter = filter ?? (p => true)
            };
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
        }

        public void Publish(TPayload payload)
        {
            List<KeyValuePair<Subscription, Action<TPayload>>> live;
            lock (subscriptions)
            {
                live = subscriptions.Select(s => new KeyValuePair<Subscription, Action<TPayload>>(s, s.GetAction())).ToList();
                subscriptions.RemoveAll(s => live.Any(l => l.Key == s && l.Value == null));
            }
            foreach (var pair in live.Where(l => l.Value != null && l.Key.Filter(payload)))
            {
                var action = pair.Value;
                switch (pair.Key.ThreadOption)
                {
                    case ThreadOption.UIThread:
                        Application.Current.Dispatcher.BeginInvoke(action, payload);
                        break;
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(o => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }
}
