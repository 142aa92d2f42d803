/*
 * Exception that can carry an HTTP status alongside its message: the two constructors taking a
 * status store it, and the message-only ones leave it unset.
 */
using System;
using System.Net;

namespace RALVIDOR.Base
{
    public class RALVIDORSyncException : Exception
    {
        public RALVIDORSyncException(HttpStatusCode statusCodeParam, string messageParam = "") : base(messageParam)
        {
            StatusCode = statusCodeParam;
        }
        public RALVIDORSyncException(HttpStatusCode statusCodeParam, string messageParam, Exception innerParam) : base(messageParam, innerParam)
        {
            StatusCode = statusCodeParam;
        }

        public RALVIDORSyncException(string messageParam = "") : base(messageParam)
        {
            StatusCode = null;
        }

        public RALVIDORSyncException(string messageParam, Exception innerParam) : base(messageParam, innerParam)
        {
            StatusCode = null;
        }

        /// <summary>
        /// Null whenever a message-only constructor was used, so check HasValue before treating it
        /// as an HTTP status.
        /// </summary>
        public HttpStatusCode? StatusCode { get; private set; }
    }
}
