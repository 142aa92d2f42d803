using System;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Base
{
    public static class AsyncUtility
    {
        /// <summary>
        /// Runs the async delegate on the thread pool and blocks the caller until it finishes, so no captured context can deadlock it.
        /// </summary>
        public static void RunSync(Func<Task> func) => Task.Run(func).GetAwaiter().GetResult();

        public static T RunSync<T>(Func<Task<T>> func) => Task.Run(func).GetAwaiter().GetResult();
    }
}
