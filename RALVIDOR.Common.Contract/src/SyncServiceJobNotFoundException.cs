/*
 * Exception with only a message constructor, so callers can catch this case by type.
 */
using System;

namespace RALVIDOR.Common.Contract
{
    public class SyncServiceJobNotFoundException : System.Exception
    {
        public SyncServiceJobNotFoundException(string message) : base(message) { }
    }
}
