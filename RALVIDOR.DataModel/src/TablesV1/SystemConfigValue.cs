/*
 * Stores a configuration value as text under a ConfigKey and a ConfigId.
 */
namespace RALVIDOR.DataModel.TablesV1
{
    public class SystemConfigValue
    {
        public string ConfigKey { get; set; }
        public string ConfigId { get; set; }
        public string ConfigValue { get; set; }
    }
}
