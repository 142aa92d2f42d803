// Stand-in for Microsoft.Practices.Composite.Wpf.Events (Composite Application Library for WPF): an event with a
// payload whose subscribers run on the publisher's thread or on the WPF UI thread.
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Wpf.Events
{
    public enum ThreadOption { PublisherThread, UIThread }

    public class CompositeWpfEvent<TPayload> : EventBase
    {
        private readonly List<Tuple<Action<TPayload>, ThreadOption>> subscribers = new List<Tuple<Action<TPayload>, ThreadOption>>();

        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread, false);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            Subscribe(action, threadOption, false);
        }

        /// <summary>keepSubscriberReferenceAlive: the stand-in always holds a strong reference.</summary>
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            lock (subscribers) subscribers.Add(Tuple.Create(action, threadOption));
        }

        public void Publish(TPayload payload)
        {
            Tuple<Action<TPayload>, ThreadOption>[] current;
            lock (subscribers) current = subscribers.ToArray();
            foreach (var subscriber in current)
            {
                var dispatcher = Application.Current?.Dispatcher;
                if (subscriber.Item2 == ThreadOption.UIThread && dispatcher != null && !dispatcher.CheckAccess())
                    dispatcher.BeginInvoke(subscriber.Item1, payload);
                else
                    subscriber.Item1(payload);
            }
        }
    }
}
