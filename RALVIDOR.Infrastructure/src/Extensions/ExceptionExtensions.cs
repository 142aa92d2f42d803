/*
 * Flattens an exception and its chain of inner exceptions into one string of messages, from the
 * outermost exception inwards.
 */
using System;
using System.Linq;
using System.Text;

namespace RALVIDOR.Infrastructure.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Gets the inner messages.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetInnerMessages(this Exception ex)
        {

            StringBuilder sb = new StringBuilder();
            GetInnerMessage(ex, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Each level appends " : " before its message. An exception with one inner exception gives
        /// " : outer : inner", leading separator included. Recursion stops at the first null
        /// InnerException.
        /// </summary>
        private static void GetInnerMessage(Exception ex, StringBuilder sb)
        {
            sb.Append(" : ");
            sb.Append(ex.Message);

            if (ex.InnerException != null)
            {
                GetInnerMessage(ex.InnerException, sb);
            }

        }

    }
}
