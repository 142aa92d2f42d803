/*
 * Holds one configuration entry as key, id and value strings, and carries no sync attributes.
 */
namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    public class SystemConfigValue
    {
        public string ConfigKey { get; set; }
        public string ConfigId { get; set; }
        public string ConfigValue { get; set; }
    }

    #endregion Synchronized Data Model
}
