// Stand-in for the arena PLC's WCF service (IMatchPLCService): nothing in this code hosts it and the PLC can't be
// had here. Every input reads as its type's default (nothing pressed, no connection, no cards, no fouls, no
// version); outputs are accepted and logged at Debug level, and nothing is sent anywhere.
using System.ServiceModel;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FieldDevices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MatchPLCServiceStandIn : IMatchPLCService
    {
        private readonly ILogger logger;

        public MatchPLCServiceStandIn(ILogger<MatchPLCServiceStandIn> loggerParam)
        {
            logger = loggerParam;
        }

        private void Accepted(string output, object value = null) => logger.LogDebug($"PLC output {output} {value} accepted; the PLC can't be had here");

        // Inputs
        public bool ArenaEStop => default;
        public bool Blue1EStop => default;
        public bool Blue1Connection => default;
        public CardStatusType Blue1CardNew => default;
        public bool Blue2EStop => default;
        public bool Blue2Connection => default;
        public CardStatusType Blue2CardNew => default;
        public bool Blue3EStop => default;
        public bool Blue3Connection => default;
        public CardStatusType Blue3CardNew => default;
        public bool Red1EStop => default;
        public bool Red1Connection => default;
        public CardStatusType Red1CardNew => default;
        public bool Red2EStop => default;
        public bool Red2Connection => default;
        public CardStatusType Red2CardNew => default;
        public bool Red3EStop => default;
        public bool Red3Connection => default;
        public CardStatusType Red3CardNew => default;
        public bool RefReady => default;
        public bool ScoreReady => default;
        public bool ArenaClear => default;
        public bool RefUnderReview => default;
        public bool RefDone => default;
        public int FoulsRed => default;
        public int FoulsRedTech => default;
        public int FoulsBlue => default;
        public int FoulsBlueTech => default;
        public ResetArenaResults ResetArenaResult => default;
        public string PLCVersion => default;
        public string PLCProgramName => default;
        public bool BlueSCC => default;
        public bool RedSCC => default;
        public SCCSwitchTypes SCCType => default;
        public bool ArenaStack => default;
        public bool PLCHeartBeat => default;
        public bool RefCommHR => default;
        public bool RefCommBS => default;
        public bool RefCommBF => default;
        public bool RefCommRS => default;
        public bool RefCommRF => default;

        // Outputs
        public void TimeoutRunning(bool value) => Accepted(nameof(TimeoutRunning), value);
        public int TimeoutTime { set => Accepted(nameof(TimeoutTime), value); }
        public int MatchNumber { set => Accepted(nameof(MatchNumber), value); }
        public TournamentLevel Level { set => Accepted(nameof(Level), value); }
        public string MatchDescription { set => Accepted(nameof(MatchDescription), value); }
        public void PrestartComplete(bool complete) => Accepted(nameof(PrestartComplete), complete);
        public void ArenaReady() => Accepted(nameof(ArenaReady));
        public bool Running { set => Accepted(nameof(Running), value); }
        public bool InAuto { set => Accepted(nameof(InAuto), value); }
        public void Stopped() => Accepted(nameof(Stopped));
        public int SensorDelay { set => Accepted(nameof(SensorDelay), value); }
        public int SensorDelayAuto { set => Accepted(nameof(SensorDelayAuto), value); }
        public int SensorDelayMatch { set => Accepted(nameof(SensorDelayMatch), value); }
        public int AutoTeleopTransitionTime { set => Accepted(nameof(AutoTeleopTransitionTime), value); }
        public int RefPostMatchGrace { set => Accepted(nameof(RefPostMatchGrace), value); }
        public void ResetArena() => Accepted(nameof(ResetArena));
        public void SetEStopHasBeenPressed(AllianceType alliance, StationType station) => Accepted(nameof(SetEStopHasBeenPressed), $"{alliance} {station}");
        public void SetIsBypassed(AllianceType alliance, StationType station, bool newValue) => Accepted(nameof(SetIsBypassed), $"{alliance} {station} {newValue}");
        public void SetIsConnected(AllianceType alliance, StationType station, bool newValue) => Accepted(nameof(SetIsConnected), $"{alliance} {station} {newValue}");
        public IDriverStationConfig[] DriverStations { set => Accepted(nameof(DriverStations), value?.Length); }
        public TeamLightsType TeamLightsTest { set => Accepted(nameof(TeamLightsTest), value); }
        public ArenaStackType ArenaStackTest { set => Accepted(nameof(ArenaStackTest), value); }
    }
}
