/*
 * Implements IPLCService without touching any hardware: every command method returns true,
 * Initialized always reads true and ignores writes, and ErrorMessage is always empty. A caller
 * such as a PLC command therefore sees every operation succeed, so its branch that reads
 * ErrorMessage after a false return is never taken with this class. Nothing is stored, so the
 * order and repetition of calls never change later results.
 */
using RALVIDOR.Contract;


namespace RALVIDOR.Match.Module.Services
{
    public class MockPLCService : IPLCService
    {
        #region IPLCService Members

        /// <summary>
        /// Needs no setup and reports success, so callers go on as if the controller came up.
        /// </summary>
        public bool Initialize()
        {
            return true;
        }

        public bool Initialized
        {
            get
            {
                return true;
            }
            // The assigned value is discarded; the getter keeps returning true.
            set
            {
                
            }
        }

        public string ErrorMessage
        {
            // Empty because no call here returns false.
            get { return ""; }
        }
        
        /// <summary>
        /// Physical Estop
        /// </summary>
        /// <returns></returns>
        public bool CheckEStop()
        {
            // Returns true whatever the field state is.
            return true;
        }

        /// <summary>
        /// Both Sound overloads accept any sound number, including unknown or negative ones, and
        /// report success.
        /// </summary>
        public bool Sound(int soundNumber)
        {
            return true;
        }

        public bool Sound(int soundNumber, bool newValue)
        {
            return true;
        }

        /// <summary>
        /// Turn Station Lights On and Off
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLight(AllianceType alliance, StationType station, bool newValue)
        {
            return true;
        }

        /// <summary>
        /// Turn the Station Fast Light On or Off
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLightFast(AllianceType alliance, StationType station, bool newValue)
        {
            return true;
        }

        /// <summary>
        /// Turn the Station Slow Light On or Off
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLightSlow(AllianceType alliance, StationType station, bool newValue)
        {
            return true;
        }

        /// <summary>
        /// The match argument is not read, so null is accepted as well.
        /// </summary>
        public bool MatchReset(MatchInfo match)
        {
            return true;
        }

        public bool CenterFieldGreenLight(MatchActiveLightState newLightState)
        {
            return true;
        }

        public bool CenterFieldRedLight(ArenaLightState newLightState)
        {
            return true;
        }

        public bool CenterFieldBlueLight(ArenaLightState newLightState)
        {
            return true;
        }

        public bool SpareSCCE(int spare)
        {
            return true;
        }

        public bool MatchRunning(bool newValue)
        {
            return true;
        }

        public bool MatchPause(bool newValue)
        {
            return true;
        }

        public bool FieldReset(bool newValue)
        {
            return true;
        }

        public bool StationFault(AllianceType alliance, StationType station, bool newValue)
        {
            return true;
        }

        public bool RobotFault(AllianceType alliance, StationType station, bool newValue)
        {
            return true;
        }

        public bool Reset(bool newValue)
        {
            return true;
        }

        public bool ScoreLight(AllianceType alliance, bool newValue)
        {
            return true;
        }

        public bool SpareScore(int spare)
        {
            return true;
        }

        #endregion
    }
}
