using System;

namespace RALVIDOR.Base
{
    public static class GenericExtension
    {
        // Just throws an exception is the incoming value is null
        public static T ThrowIfNull<T>(this T paramValue, string paramName) where T : class
        {
            // Throws ArgumentException, not ArgumentNullException. Returning the value lets the
            // check sit inline in an assignment.
            if (paramValue == null)
                throw new ArgumentException($"Value of {paramName} must not be null.", paramName);
            return paramValue;
        }
    }
}
