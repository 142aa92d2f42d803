/*
 * Exception type that adds nothing beyond a message and an optional inner exception, so callers
 * can tell this failure apart only by catching its type.
 */
using System;

namespace RALVIDOR.Base.Authentication
{
    public class AuthenticationTokenMissingException : Exception
    {
        public AuthenticationTokenMissingException() { }
        public AuthenticationTokenMissingException(string messageParam) : base(messageParam) { }
        public AuthenticationTokenMissingException(string messageParam, Exception innerExceptionParam) : base(messageParam, innerExceptionParam) { }
    }
}
