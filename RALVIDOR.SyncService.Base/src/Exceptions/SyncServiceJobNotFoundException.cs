/*
 * Exception with a message-only constructor that forwards the message to Exception.
 */
using System;

namespace RALVIDOR.SyncService.Base.Exceptions
{
    public class SyncServiceJobNotFoundException : Exception
    {
        public SyncServiceJobNotFoundException(string message) : base(message)
        {

        }
    }
}
