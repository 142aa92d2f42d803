/*
 * Exception carrying an optional numeric status code. The two constructors without one leave
 * StatusCode null, and the property can be set only through a constructor.
 */
using System;

namespace RALVIDOR.Common.Base
{
    public class RALVIDORSyncException : Exception
    {
        public RALVIDORSyncException(int statusCodeParam, string messageParam = "")
            : base(messageParam)
        {
            this.StatusCode = statusCodeParam;
        }

        public RALVIDORSyncException(int statusCodeParam, string messageParam, Exception innerParam)
            : base(messageParam, innerParam)
        {
            this.StatusCode = statusCodeParam;
        }

        public RALVIDORSyncException(string messageParam = "")
            : base(messageParam) { }

        public RALVIDORSyncException(string messageParam, Exception innerParam)
           : base(messageParam, innerParam) { }

        public Nullable<int> StatusCode { get; private set; }
    }
}
