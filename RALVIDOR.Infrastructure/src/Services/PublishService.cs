/*
 * Publishes a call to transient subscribers under the calling method's name. FireEvent reads that
 * name from the stack and gets the subscriber array for it from SubscriptionManager<T>. It then
 * queues one thread-pool item per subscriber, and each item invokes T's public method of the same
 * name by reflection with the caller's arguments.
 */
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System;

namespace RALVIDOR.Infrastructure.Services
{
    public abstract class PublishService<T> where T : class
    {
        protected static void FireEvent(Microsoft.Practices.Composite.Logging.ILoggerFacade logger, params object[] args)
        {
            // Frame 1 is FireEvent's direct caller, so the published name is that caller's own
            // method name.
            StackFrame frame = new StackFrame(1);
            string methodName = frame.GetMethod().Name;

            // An explicit interface implementation is named like Ns.IFoo.Bar; keeping only the
            // last segment leaves Bar for GetMethod to find.
            if (methodName.Contains("."))
            {
                string[] parts = methodName.Split('.');
                methodName = parts[parts.Length - 1];
            }

            FireEvent(methodName, logger, args);
        }

        private static void FireEvent(string methodName, Microsoft.Practices.Composite.Logging.ILoggerFacade logger, params object[] args)
        {
            PublishTransient(methodName, logger, args);
        }

        private static void PublishTransient(string methodName, Microsoft.Practices.Composite.Logging.ILoggerFacade logger, params object[] args)
        {
            T[] list = SubscriptionManager<T>.GetTransientList(methodName);

            Publish(list, false, methodName, logger, args);
        }

        private static void Publish(T[] subscribers, bool closeSubscribers, string methodName, Microsoft.Practices.Composite.Logging.ILoggerFacade logger, params object[] args)
        {
            WaitCallback fire = delegate(object subscriber)
            {
                PublishService<T>.Invoke(subscriber as T, methodName, logger, args);

                if (closeSubscribers)
                    using (subscriber as IDisposable) { };
            };

            // FireEvent returns before any subscriber runs, and the subscribers may run in any
            // order or at the same time.
            Array.ForEach(subscribers, delegate(T subscriber)
            {
                ThreadPool.QueueUserWorkItem(fire, subscriber);
            });
        }
            
        private static void Invoke(T subscriber, string methodName, Microsoft.Practices.Composite.Logging.ILoggerFacade logger, object[] args)
        {
            Type type= typeof(T);
            MethodInfo method = type.GetMethod(methodName);

            try
            {
                method.Invoke(subscriber, args);
            }
            catch (Exception exception)
            {
                // Reflection wraps a subscriber's exception in TargetInvocationException, so the
                // traced message is the wrapper's.
                logger.Log(string.Format("Exception Invoking the operation {0}", methodName), exception);
                Trace.WriteLine(exception.Message);
            }
        }
   }
}
