/*
 * Exposes settable enable flags for the match configuration controls and five ushort timing
 * values, so each time is non-negative and at most 65535.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IMatchConfigurationViewModel
    {
        bool IsEnabled { get; set; }
        bool FieldCleanupLightsButtonIsEnabled { get; set; }
        bool FieldResetLightsButtonIsEnabled { get; set; }
        bool AwardsModeButtonIsEnabled { get; set; }
        bool ClearAPButtonIsEnabled { get; set; }
        ushort AutoTime { get; set; }
        ushort TeleopTime { get; set; }
        ushort TimeoutTime { get; set; }
        ushort SensorDelayAuto { get; set; }
        ushort SensorDelayMatch { get; set; }  
    }
}
