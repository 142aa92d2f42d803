/*
 * Three exception types for authentication token failures: invalid, missing and not active. None
 * adds state; each only forwards the standard message and inner-exception constructors to
 * Exception. Callers tell the cases apart by catching the specific type.
 */
using System;

namespace RALVIDOR.Common.Base.Authentication
{
    public class AuthenticationTokenInvalidException : Exception
    {
        public AuthenticationTokenInvalidException() { }
        public AuthenticationTokenInvalidException(string messageParam) : base(messageParam) { }
        public AuthenticationTokenInvalidException(string messageParam, Exception innerExceptionParam) : base(messageParam, innerExceptionParam) { }
    }

    public class AuthenticationTokenMissingException : Exception
    {
        public AuthenticationTokenMissingException() { }
        public AuthenticationTokenMissingException(string messageParam) : base(messageParam) { }
        public AuthenticationTokenMissingException(string messageParam, Exception innerExceptionParam) : base(messageParam, innerExceptionParam) { }
    }

    public class AuthenticationTokenNotActiveException : Exception
    {
        public AuthenticationTokenNotActiveException() { }
        public AuthenticationTokenNotActiveException(string messageParam) : base(messageParam) { }
        public AuthenticationTokenNotActiveException(string messageParam, Exception innerExceptionParam) : base(messageParam, innerExceptionParam) { }
    }
}
