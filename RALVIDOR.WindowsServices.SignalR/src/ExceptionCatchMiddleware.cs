/*
 * Wraps the rest of the request pipeline and logs any exception that escapes it at critical level,
 * as its message followed by its stack trace, then rethrows it unchanged so outer handlers still
 * see it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.WindowsServices.SignalR
{
    public class ExceptionCatchMiddleware
    {
        private readonly RequestDelegate _delegate;
        private readonly ILogger _logger;

        public ExceptionCatchMiddleware(RequestDelegate requestDelegate,  ILogger<ExceptionCatchMiddleware> logger)
        {
            _delegate = requestDelegate;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                await _delegate(context);
            }
            catch (System.Reflection.ReflectionTypeLoadException rtlEx)
            {
                // A type-load failure keeps the per-type causes in LoaderExceptions, so each is
                // logged on its own before the original exception is rethrown.
                foreach (var ex in rtlEx.LoaderExceptions)
                {
                    _logger.LogCritical(ex.Message + Environment.NewLine + ex.StackTrace);
                }
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogCritical(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
        }
    }
}
