using System;
using System.Linq;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// Returned from MVC controller methods
    /// </summary>
    public class WebResultInfo
    {
        /// <summary>
        /// Nullable, so an unset outcome is distinct from an explicit failure.
        /// </summary>
        public bool? TaskSuccessful { get; set; }

        public string Message { get; set; }

        public Exception Exception { get; set; }
    }
}
