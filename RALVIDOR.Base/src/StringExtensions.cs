/*
 * Extension that returns the string unchanged when it has any characters, and throws
 * ArgumentException naming the argument for null or zero length.
 */
using System;

namespace RALVIDOR.Base
{
    // Handy string validation
    public static class StringExtensions
    {
        public static string ThrowIfNullOrEmpty(this string src, string argName)
        {
            if (src == null || src.Length == 0)
                throw new ArgumentException($"String argument cannot be null or empty.", argName);

            return src;
        }
    }
}
