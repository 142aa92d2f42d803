/*
 * Provides HTML escaping and reflection helpers. HtmlEncode hands the whole string to WebUtility,
 * while HtmlAttributeEncode does its own scan: it calls IndexOfHtmlAttributeEncodingChars to find
 * each special character and copies the plain text between them. The remaining members are Type
 * and DateTime extension methods that go through TypeInfo.
 */
using System.Net;
using System.Reflection;
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Syncfusion.Reporting
{
    /// <summary>
    /// Helpers for HTML encoding and type reflection.
    /// </summary>
    internal static class HttpUtility
    {
        internal static string HtmlEncode(string value)
        {
            return WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Only &lt;, ", ' and &amp; are replaced; &gt; passes through unchanged. For "a&lt;b", "a"
        /// is copied, then "&amp;lt;", then "b", giving "a&amp;lt;b". A null value throws from
        /// ToCharArray in the scan.
        /// </summary>
        internal static string HtmlAttributeEncode(string value)
        {
            StringBuilder builder = new StringBuilder();
            int num = IndexOfHtmlAttributeEncodingChars(value, 0);
            if (num == -1)
            {
                builder.Append(value);
            }
            else
            {
                int length = value.Length;
                int startIndex = 0;
                do
                {
                    if (num > startIndex)
                    {
                        builder.Append(value, startIndex, num - startIndex);
                    }
                    switch (value[num])
                    {
                        case '<':
                            builder.Append("&lt;");
                            break;
                        case '"':
                            builder.Append("&quot;");
                            break;
                        case '\'':
                            builder.Append("&#39;");
                            break;
                        case '&':
                            builder.Append("&amp;");
                            break;
                    }
                    startIndex = num + 1;
                    // When the special character is the last one, the loop stops here and the
                    // final Append below copies zero characters.
                    if (startIndex >= length)
                    {
                        break;
                    }
                    num = IndexOfHtmlAttributeEncodingChars(value, startIndex);
                }
                while (num != -1);
                builder.Append(value, startIndex, length - startIndex);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the index of the first special character at or after startPos, or -1 if there is
        /// none.
        /// </summary>
        private static int IndexOfHtmlAttributeEncodingChars(string s, int startPos)
        {
            char[] tmpArray = s.ToCharArray();
            for (int i = startPos; i < tmpArray.Length; i++)
            {
                switch (tmpArray[i])
                {
                    case '<':
                    case '\"':
                    case '\'':
                    case '&':
                        return i;
                }
            }
            return -1;
        }
        internal static MethodInfo GetMethod(this Type type, string method)
        {
            // GetDeclaredMethod looks only at members declared on the type itself, not inherited
            // ones, and throws AmbiguousMatchException when the name is overloaded.
            return type.GetTypeInfo().GetDeclaredMethod(method);
        }

        internal static Type GetInterface(this Type type, string value)
        {
            // Matches on the interface's simple Name, so it returns the first of any same-named
            // interfaces, or null when none matches.
            return type.GetTypeInfo().ImplementedInterfaces.FirstOrDefault(t => t.Name == value);
        }

        internal static object[] GetCustomAttributes(this Type type, bool inherit)
        {
            return type.GetTypeInfo().GetCustomAttributes(inherit).Cast<object>().ToArray();
        }

        internal static string ToShortDateString(this DateTime date)
        {
            // The "d" standard format uses the current culture's short date pattern.
            return date.ToString("d", DateTimeFormatInfo.CurrentInfo);
        }

        internal static bool IsAssignableFrom(this Type type, Type fromType)
        {
            return type.GetTypeInfo().IsAssignableFrom(fromType.GetTypeInfo());
        }
    }
}
