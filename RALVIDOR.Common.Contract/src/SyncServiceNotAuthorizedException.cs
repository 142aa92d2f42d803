/*
 * Exception with only a message constructor, letting callers catch the not-authorized case by
 * type.
 */
using System;

namespace RALVIDOR.Common.Contract
{
    public class SyncServiceNotAuthorizedException : System.Exception
    {
        public SyncServiceNotAuthorizedException(string message) : base(message) { }
    }
}
