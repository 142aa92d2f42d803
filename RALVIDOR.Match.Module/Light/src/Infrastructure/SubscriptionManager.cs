using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Keeps the transient subscribers of the publish/subscribe service: the callback channel of each client that
    /// subscribed, by operation name (an empty name subscribes to every operation of T). PublishService&lt;T&gt;
    /// fires each event to the list for its operation.
    /// </summary>
    public abstract class SubscriptionManager<T> where T : class
    {
        private static readonly Dictionary<string, List<T>> transientStore = new Dictionary<string, List<T>>();

        private static IEnumerable<string> Operations(string eventOperation)
        {
            return string.IsNullOrEmpty(eventOperation)
                ? typeof(T).GetMethods().Select(m => m.Name)
                : new[] { eventOperation };
        }

        public static T[] GetTransientList(string eventOperation)
        {
            lock (transientStore)
            {
                List<T> list;
                return transientStore.TryGetValue(eventOperation, out list) ? list.ToArray() : new T[0];
            }
        }

        public void Subscribe(string eventOperation)
        {
            T subscriber = OperationContext.Current.GetCallbackChannel<T>();
            lock (transientStore)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    List<T> list;
                    if (!transientStore.TryGetValue(operation, out list))
                        transientStore[operation] = list = new List<T>();
                    if (!list.Contains(subscriber)) list.Add(subscriber);
                }
            }
        }

        public void Unsubscribe(string eventOperation)
        {
            T subscriber = OperationContext.Current.GetCallbackChannel<T>();
            lock (transientStore)
            {
                foreach (string operation in Operations(eventOperation))
                {
                    List<T> list;
                    if (transientStore.TryGetValue(operation, out list)) list.Remove(subscriber);
                }
            }
        }
    }
}
