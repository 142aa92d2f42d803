/*
 * Pairs a log message with the DateTime it was stamped.
 */
using System;

namespace RALVIDOR.Contract
{
    public class DSTimeStampedLog
    {
        public DateTime TimeStamp { get; set; }

        public string LogMessage { get; set; }
    }
}
