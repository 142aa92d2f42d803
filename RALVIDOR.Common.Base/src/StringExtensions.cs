/*
 * Guard for string arguments: returns the input when it has content, and throws ArgumentException
 * naming the argument when it is null or empty.
 */
using System;

namespace RALVIDOR.Common.Base
{
    public static class StringExtensions
    {
        public static string ThrowIfNullOrEmpty(this string src, string argName)
        {
            if (string.IsNullOrEmpty(src))
                throw new ArgumentException("String argument cannot be null or empty.", argName);
            return src;
        }
    }
}
