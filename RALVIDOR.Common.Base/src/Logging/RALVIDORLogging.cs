/*
 * Process-wide logger factory: the first access to LoggerFactory creates a default
 * Microsoft.Extensions.Logging factory, and later accesses return that same instance.
 */
using Microsoft.Extensions.Logging;

namespace RALVIDOR.Common.Base.Logging
{
    public static class RALVIDORLogging
    {
        private static ILoggerFactory loggerFactory;
        public static ILoggerFactory LoggerFactory
        {
            get {
                if(null == loggerFactory)
                {
                    loggerFactory = new Microsoft.Extensions.Logging.LoggerFactory();
                }
                    return loggerFactory;
            }
        }
    }
}
