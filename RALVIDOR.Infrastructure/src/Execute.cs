using System;
using System.Threading;
using System.Threading.Tasks;

namespace RALVIDOR.Infrastructure
{
    public static class Execute
	{
        /// <summary>
        /// Must be called on a thread that has a synchronization context. The action is queued to
        /// run later, not inline.
        /// </summary>
        public static void OnUIThread(this Action action)
        {
            TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, scheduler);
        }
	}
}
