// Stand-in for Prism.Events (Prism.Core): the event aggregator and PubSubEvent<T> (the project names the
// namespace; the bootstrapper stand-in registers IEventAggregator).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out EventBase existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase { }

    public sealed class SubscriptionToken { }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Action<TPayload>>> subscribers = new List<KeyValuePair<SubscriptionToken, Action<TPayload>>>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            var token = new SubscriptionToken();
            lock (subscribers) subscribers.Add(new KeyValuePair<SubscriptionToken, Action<TPayload>>(token, action));
            return token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (subscribers) subscribers.RemoveAll(s => s.Key == token);
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] actions;
            lock (subscribers) actions = subscribers.Select(s => s.Value).ToArray();
            foreach (Action<TPayload> action in actions) action(payload);
        }
    }
}
