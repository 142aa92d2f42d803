using System;
using Microsoft.Practices.Composite.Wpf.Events;

namespace RALVIDOR.Infrastructure
{
    public static class SafeSubscription
    {
        /// <summary>
        /// Subscribes the action with a strong reference, so the subscription lasts as long as the event and is not
        /// lost when the subscriber is otherwise unreferenced.
        /// </summary>
        public static void SafeSubscribe<TPayload>(CompositeWpfEvent<TPayload> compositeEvent, Action<TPayload> action, ThreadOption threadOption)
        {
            compositeEvent.Subscribe(action, threadOption, true);
        }
    }
}
