/*
 * Adds an exception-logging overload to ILoggerFacade. It appends the innermost exception message
 * and the stack trace to the text and logs the result as a high-priority Exception entry.
 */
namespace RALVIDOR.Infrastructure
{
    using System;
    using Microsoft.Practices.Composite.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using System.Reflection;
    using System.Diagnostics;

    public static class EntLibLoggerExtensions
    {
        private static StackTrace stackTrace;
        private static MethodBase methodBase;

        public static void Log(this ILoggerFacade myInterface, string message, Exception ex)
        {
            PreserveStackTrace(ex);
            // A null exception is replaced so that the message still gets an exception part.
            if (ex == null)
                ex = new ApplicationException("Exception not specified");
            message += " Exception: " + ex.GetBaseException().Message;
            if (ex.StackTrace != null)
                message += "\r\nSTACKTRACE: " + ex.StackTrace.ToString();

            myInterface.Log(message, Category.Exception, Priority.High);
        }

        static void PreserveStackTrace(Exception exception)
        {
            if (exception == null)
                return;

            // Invokes the framework's non-public InternalPreserveStackTrace through reflection, so
            // this relies on that member being present at run time.
            MethodInfo preserveStackTrace = typeof(Exception).GetMethod("InternalPreserveStackTrace",
                                                                        BindingFlags.Instance | BindingFlags.NonPublic);

            preserveStackTrace.Invoke(exception, null);
        }
    }
}
