/*
 * Provides enum helpers that step to the next declared value with wrap-around, read a member's
 * Description attribute, and list the descriptions of every value of an enum type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.Common.Contract.Extensions
{
    public static class EnumExtensions
    {
        public static T Next<T>(this T src) where T : struct
        {
            if(!typeof(T).IsEnum) throw new ArgumentException(string.Format("Argument {0} is not an Enum", typeof(T).FullName));
            var vals = (T[])Enum.GetValues(src.GetType());
            // For values {A, B, C} and src C, the index is 2 and nextIdx is 3, which equals
            // Length, so the result wraps to A. An undefined src gives IndexOf -1, so the result
            // is vals[0].
            var nextIdx = Array.IndexOf(vals, src) + 1;
            return vals.Length == nextIdx ? vals[0] : vals[nextIdx];
        }

        public static string GetDescription<T>(this T source)
        {
            System.Reflection.FieldInfo fi = source.GetType().GetField(source.ToString());

            System.ComponentModel.DescriptionAttribute[] attributes =
            (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(
            typeof(System.ComponentModel.DescriptionAttribute),
            false);

            // When no Description attribute is present, this falls back to the member's ToString
            // name.
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : source.ToString();
        }

        public static List<string> GetListOfDescription<T>() where T : struct
        {
            Type t = typeof(T);
            // Returns null, not an empty list, when T is not an enum.
            return !t.IsEnum ? null : Enum.GetValues(t).Cast<Enum>().Select(x => x.GetDescription()).ToList();
        }
    }
}
