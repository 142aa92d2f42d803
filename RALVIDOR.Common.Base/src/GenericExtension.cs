/*
 * Null guard for reference types that returns its argument, so a check and an assignment fit in
 * one expression. A null value raises ArgumentException naming the parameter.
 */
using System;

namespace RALVIDOR.Common.Base
{
    public static class GenericExtension
    {
        public static T ThrowIfNull<T>(this T paramValue, string paramName)
            where T : class
        {
            if (null == paramValue)
            {
                var message = "Value of " + paramName + " must not be null.";
                throw new ArgumentException(message, paramName);
            }

            return paramValue;
        }
    }
}
