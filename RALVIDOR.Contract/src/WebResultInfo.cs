/*
 * Reports a task outcome, where a null TaskSuccessful leaves success unknown, with an optional
 * message and exception.
 */
using System;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    public class WebResultInfo
    {
        public bool? TaskSuccessful { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }
}
