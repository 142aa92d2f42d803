/*
 * Sets the field lights to a fixed test pattern in one PLC command. For the red alliance and then
 * the blue, each of the three stations has its steady light turned on and its slow and fast calls
 * made with false. After that the centre red and blue lights are set to Steady, the green light to
 * Steady, and both score lights on. Every call is attempted even when an earlier one fails. The
 * command reports success only when all 23 calls return true.
 */
namespace RALVIDOR.Match.Module.Services
{
    public class StationLightTestCommand:PLCCommand
    {
        public override bool Execute()
        {
            // Success starts true and can only become false. Nothing returns early, so one failing
            // light does not stop the remaining lights from being set.
            bool Success = true;
            // Within each alliance the order is: steady on for stations 1 to 3, then the slow
            // calls, then the fast calls, all with false.
            if (!this._plcInterface.StationLight(AllianceType.Red, StationType.Station1, true))
            {
                Success = false;
                // Each failure overwrites _errorMessage, so only the last failure's text is kept.
                // For example, if Red Station2 and Blue Station1 both fail, the message comes from
                // Blue Station1.
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLight(AllianceType.Red, StationType.Station2, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLight(AllianceType.Red, StationType.Station3, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            if (!this._plcInterface.StationLightSlow(AllianceType.Red, StationType.Station1, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightSlow(AllianceType.Red, StationType.Station2, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightSlow(AllianceType.Red, StationType.Station3, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Red, StationType.Station1, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Red, StationType.Station2, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Red, StationType.Station3, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            // The blue alliance repeats the same nine calls in the same order as red.
            if (!this._plcInterface.StationLight(AllianceType.Blue, StationType.Station1, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLight(AllianceType.Blue, StationType.Station2, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLight(AllianceType.Blue, StationType.Station3, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            if (!this._plcInterface.StationLightSlow(AllianceType.Blue, StationType.Station1, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightSlow(AllianceType.Blue, StationType.Station2, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightSlow(AllianceType.Blue, StationType.Station3, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Blue, StationType.Station1, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Blue, StationType.Station2, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.StationLightFast(AllianceType.Blue, StationType.Station3, false))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            // The centre field lights take enum states rather than booleans. Red and blue use
            // ArenaLightState.Steady, while green uses MatchActiveLightState.Steady.
            if (!this._plcInterface.CenterFieldRedLight(Contract.ArenaLightState.Steady))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }
            if (!this._plcInterface.CenterFieldBlueLight(Contract.ArenaLightState.Steady))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            if (!this._plcInterface.CenterFieldGreenLight(Contract.MatchActiveLightState.Steady))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            // Score lights are switched on for both alliances, red first.
            if (!this._plcInterface.ScoreLight(AllianceType.Red, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            if (!this._plcInterface.ScoreLight(AllianceType.Blue, true))
            {
                Success = false;
                this._errorMessage = this._plcInterface.ErrorMessage;
            }

            // Returns false if any of the 23 calls failed, and true only when none did.
            return Success;
        }

        /// <summary>
        /// No command type or interface is set here. When queued through SCCService.WriteCommand,
        /// the PLC interface is assigned there.
        /// </summary>
        public StationLightTestCommand()
            : base()
        {
        }
    }
}
