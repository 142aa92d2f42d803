/*
 * Wraps the rest of the ASP.NET Core request pipeline so that any exception thrown further down is
 * written to the log at critical level and then passed on unchanged.
 */
namespace RALVIDOR.FieldServer.Web
{
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Reflection;
    using System.Threading.Tasks;

    public class ExceptionCatchMiddleware
    {
        /// <summary>
        /// Next component in the pipeline; every request is handed to it inside the try block.
        /// </summary>
        private readonly RequestDelegate _delegate;
        private readonly ILogger _logger;

        public ExceptionCatchMiddleware(RequestDelegate requestDelegate, ILogger<ExceptionCatchMiddleware> logger)
        {
            this._delegate = requestDelegate;
            this._logger = logger;
        }

        /// <summary>
        /// Every request exception is logged and then rethrown, so the caller gets an error
        /// instead of a success response.
        /// </summary>
        public async Task Invoke(HttpContext context)
        {
            try
            {
                await this._delegate(context);
            }
            catch (ReflectionTypeLoadException ex)
            {
                // A type-load failure hides its real causes in LoaderExceptions, so each inner
                // message and stack trace is logged instead of the wrapper's.
                foreach (Exception ix in ex.LoaderExceptions)
                    this._logger.LogCritical(ix.Message + System.Environment.NewLine + ix.StackTrace);
                // A bare throw keeps the original exception and stack trace for outer handlers.
                throw;
            }
            catch (Exception ex)
            {
                this._logger.LogCritical(ex.Message + System.Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
    }
}
