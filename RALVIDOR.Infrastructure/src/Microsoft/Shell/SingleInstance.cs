using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace Microsoft.Shell
{
    /// <summary>
    /// An application that runs only once per user.
    /// </summary>
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    /// <summary>
    /// Keeps an application to a single instance per user with a named mutex. A second start is
    /// refused; the running instance ignores forwarded arguments, so none are sent.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;

        /// <summary>
        /// True when no other instance holds the mutex named after uniqueName and the user.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            bool firstInstance;
            singleInstanceMutex = new Mutex(true, uniqueName + ":" + Environment.UserName, out firstInstance);

            return firstInstance;
        }

        /// <summary>
        /// Releases the mutex, so the next start is a first instance again.
        /// </summary>
        public static void Cleanup()
        {
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }
    }
}
