using Microsoft.Extensions.Logging;

namespace RALVIDOR.Base.Logging
{
    public static class RALVIDORLogging
    {
        /// <summary>
        /// Created on first read and reused after that. It starts with no providers, so nothing is
        /// written until one is added.
        /// </summary>
        static ILoggerFactory loggerFactory = null;

        // This is a singleton-style property because we can't directly inject logger factories into
        // all the projects that need it, mainly because some of those projects aren't web-style and
        // don't support this TBH
        public static ILoggerFactory LoggerFactory
        {
            get
            {
                if (loggerFactory == null)
                {
                    loggerFactory = new LoggerFactory();
                }
                return loggerFactory;
            }
        }
    }
}
