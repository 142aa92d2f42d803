/*
 * Pairs a score detail of any type T with a differences string, a comment and a timestamp.
 */
using System;

namespace RALVIDOR.Contract
{
    public class ScoreRecordGeneric<T>
    {
        public T ScoreDetail { get; set; }
        public string Differences { get; set; }
        public string Comment { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
