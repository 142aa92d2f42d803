using System;

namespace RALVIDOR.Base.Converters
{
    /// <summary>
    /// Turns the enum names the FTA app sends back into enum values.
    /// </summary>
    public static class EnumConverter
    {
        /// <summary>
        /// Letter case is ignored; a name that is not a member throws ArgumentException.
        /// </summary>
        public static T ParseEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
