using System;
using System.Windows;

namespace RALVIDOR.Infrastructure
{
    public static class Execute
	{
        /// <summary>
        /// May be called from any thread. The action is queued to the application's UI thread and
        /// runs later, not inline.
        /// </summary>
        public static void OnUIThread(this Action action)
        {
            Application.Current.Dispatcher.InvokeAsync(action);
        }
	}
}
