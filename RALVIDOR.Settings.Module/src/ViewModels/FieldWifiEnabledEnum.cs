
/*
 * Names the two field Wi-Fi states, giving each an explicit integer value.
 */
namespace RALVIDOR.Settings.Module.ViewModels
{
    public enum FieldWifiEnabledEnum
    {
        /// <summary>
        /// Enabled is zero, so a default-initialised value of this enum reads as Enabled.
        /// </summary>
        Enabled = 0,
        Disabled = 1
    }
}
