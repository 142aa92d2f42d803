using System;

namespace RALVIDOR.Common.Base
{
    /// <summary>
    /// Plain message-only exception with no status code, unlike RALVIDORApiException and
    /// RALVIDORSyncException.
    /// </summary>
    public class RALVIDORException : Exception
    {
        public RALVIDORException(string messageParam) : base(messageParam)
        {
        }

        public RALVIDORException(string messageParam, Exception innerParam) : base(messageParam, innerParam)
        {
        }
    }
}
