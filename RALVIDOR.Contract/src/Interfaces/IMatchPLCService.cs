/*
 * Defines a WCF service contract for reading field PLC inputs and writing outputs. Get-only
 * properties expose inputs: e-stop, connection and card status for three blue and three red
 * stations, plus referee, score and foul values. Set-only properties and void operations push
 * match state out. Each accessor carries its own OperationContract, so every single read or write
 * is a separate service call. DriverStationConfig is registered as a known type so the
 * IDriverStationConfig array setter can be serialized with a concrete type.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System.ServiceModel;

namespace RALVIDOR.Contract.Interfaces
{
    [ServiceContract()]
    [ServiceKnownType(typeof(DriverStationConfig))]
    public interface IMatchPLCService
    {
        #region PLC Inputs

        bool ArenaEStop { [OperationContract()] get; }

        bool Blue1EStop { [OperationContract()] get; }
        bool Blue1Connection { [OperationContract()] get; }
        CardStatusType Blue1CardNew { [OperationContract()] get; }

        bool Blue2EStop { [OperationContract()] get; }
        bool Blue2Connection { [OperationContract()] get; }
        CardStatusType Blue2CardNew { [OperationContract()] get; }
          
        bool Blue3EStop { [OperationContract()] get; }
        bool Blue3Connection { [OperationContract()] get; }
        CardStatusType Blue3CardNew { [OperationContract()] get; }

        bool Red1EStop { [OperationContract()] get; }
        bool Red1Connection { [OperationContract()] get; }
        CardStatusType Red1CardNew { [OperationContract()] get; }

        bool Red2EStop { [OperationContract()] get; }      
        bool Red2Connection { [OperationContract()] get; }
        CardStatusType Red2CardNew { [OperationContract()] get; }
          
        bool Red3EStop { [OperationContract()] get; }
        bool Red3Connection { [OperationContract()] get; }
        CardStatusType Red3CardNew { [OperationContract()] get; }

        bool RefReady { [OperationContract()] get; }

        bool ScoreReady { [OperationContract()] get; }

        bool ArenaClear { [OperationContract()] get; }

        bool RefUnderReview { [OperationContract()] get; }

        bool RefDone { [OperationContract()] get; }

        /// <summary>
        /// Foul counts are plain ints, read separately for normal and tech fouls on each alliance.
        /// </summary>
        int FoulsRed { [OperationContract()] get; }

        int FoulsRedTech { [OperationContract()] get; }

        int FoulsBlue { [OperationContract()] get; }

        int FoulsBlueTech { [OperationContract()] get; }

        #endregion
        
        #region PLC Outputs

        /// <summary>
        /// Timeout state is sent through a method, while the timeout length uses the write-only
        /// TimeoutTime property below.
        /// </summary>
        [OperationContract()]
        void TimeoutRunning(bool value);

        int TimeoutTime { [OperationContract()] set; }

        int MatchNumber { [OperationContract()] set; }

        TournamentLevel Level { [OperationContract()] set; }

        string MatchDescription { [OperationContract()] set; }

        [OperationContract()]
        void PrestartComplete(bool complete);   //This enables the Arena Ready Button

        [OperationContract()]
        void ArenaReady();                     //PreMatch Setup - Clicked Ready Button

        bool Running { [OperationContract()] set; }

        bool InAuto { [OperationContract()] set; }

        [OperationContract()]
        void Stopped();

        /// <summary>
        /// Three sensor delay setters are declared. They are ints here, while the match
        /// configuration view model holds the auto and match delays as ushort.
        /// </summary>
        int SensorDelay { [OperationContract()] set; }

        int SensorDelayAuto { [OperationContract()] set; }

        int SensorDelayMatch { [OperationContract()] set; }

        int AutoTeleopTransitionTime { [OperationContract()] set; }

        int RefPostMatchGrace { [OperationContract()] set; }

        /// <summary>
        /// ResetArena returns nothing, and ResetArenaResult is a separate get-only property of type
        /// ResetArenaResults.
        /// </summary>
        [OperationContract()]
        void ResetArena();

        ResetArenaResults ResetArenaResult { [OperationContract()] get; }

        /// <summary>
        /// This operation and the next two address one station by its alliance and station pair.
        /// </summary>
        [OperationContract()]
        void SetEStopHasBeenPressed(AllianceType alliance, StationType station);

        [OperationContract()]
        void SetIsBypassed(AllianceType alliance, StationType station, bool newValue);

        [OperationContract()]
        void SetIsConnected(AllianceType alliance, StationType station, bool newValue);

        /// <summary>
        /// Write-only array of interface values; the ServiceKnownType attribute on the contract
        /// names DriverStationConfig as a concrete type for serialization.
        /// </summary>
        IDriverStationConfig[] DriverStations { [OperationContract()] set; }

        string PLCVersion { [OperationContract()] get; }

        string PLCProgramName { [OperationContract()] get; }

        bool BlueSCC { [OperationContract()] get; }

        bool RedSCC { [OperationContract()] get; }

        SCCSwitchTypes SCCType { [OperationContract()] get; }

        bool ArenaStack { [OperationContract()] get; }

        bool PLCHeartBeat { [OperationContract()] get; }


        /// <summary>
        /// Five get-only referee flags follow, and each one is read with its own call.
        /// </summary>
        bool RefCommHR { [OperationContract()] get; }
        bool RefCommBS { [OperationContract()] get; }

        bool RefCommBF { [OperationContract()] get; }
        bool RefCommRS { [OperationContract()] get; }
        bool RefCommRF { [OperationContract()] get; }

        #endregion

        #region TEST

        /// <summary>
        /// Used by diagnostic maintenance team when we want the field
        /// team robot set to blink.  No other color works with this method
        /// as for some reason the blue team lights operate backwards.
        /// </summary>
        TeamLightsType TeamLightsTest { [OperationContract()] set; }

        /// <summary>
        /// Used by Maintenance/Diagnostics when pressing
        /// the Green and Magenta Arena Test Buttons
        /// </summary>
        ArenaStackType ArenaStackTest { [OperationContract()] set; }

        #endregion
    }
}
