/*
 * Wraps a score detail of any type T with difference text, a comment and a timestamp.
 */
using System;

namespace RALVIDOR.Common.Contract
{
    public class ScoreRecordGeneric<T>
    {
        public T ScoreDetail { get; set; }

        public string Differences { get; set; }
        
        public string Comment { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
