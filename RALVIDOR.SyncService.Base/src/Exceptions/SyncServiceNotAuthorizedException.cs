/*
 * Exception with a message-only constructor that forwards the message to Exception.
 */
using System;

namespace RALVIDOR.SyncService.Base.Exceptions
{
    public class SyncServiceNotAuthorizedException : Exception
    {
        public SyncServiceNotAuthorizedException(string message) : base(message)
        {

        }
    }
}
