/*
 * Exception type that adds nothing beyond a message and an optional inner exception, so callers
 * can tell this failure apart only by catching its type.
 */
using System;

namespace RALVIDOR.Base.Authentication
{
    public class AuthenticationTokenNotActiveException : Exception
    {
        public AuthenticationTokenNotActiveException() { }
        public AuthenticationTokenNotActiveException(string messageParam) : base(messageParam) { }
        public AuthenticationTokenNotActiveException(string messageParam, Exception innerExceptionParam) : base(messageParam, innerExceptionParam) { }
    }
}
