using System;

namespace RALVIDOR.Contract
{
#if OLD_CONTRACT_ENUMS // old AllianceType/StationType: RALVIDOR.Common.Base.Enums holds the built ones (these would hide them)
    /// <summary>
    /// Alliance Color
    /// </summary>
    public enum AllianceType : int
    {
        Red = 1,
        Blue = 2,
        None = 3
    }
#endif

    /// <summary>
    /// The symbol side an alliance 
    /// </summary>
    public enum AllianceSide : int
    {
        Non=0,
        Red = 1,
        Blue = 2
    }


    /// <summary>
    /// The replacement in a elimination round
    /// </summary>
    public enum AlternateReplacement : int
    {
        None=0,
        Captain = 1,
        Round1Pick = 2,
        Round2Pick = 3
    }

#if OLD_CONTRACT_ENUMS // old AllianceType/StationType: RALVIDOR.Common.Base.Enums holds the built ones (these would hide them)
    /// <summary>
    /// Station Type
    /// </summary>
    public enum StationType : int
    {
        Station1 = 1,
        Station2 = 2,
        Station3 = 3
    }
#endif

    /// <summary>
    /// Station Number
    /// </summary>
    public enum StationNumber : int
    {
        None = 0,
        RedTeam1 = 1,
        RedTeam2 = 2,
        RedTeam3 = 3,
        BlueTeam1 = 4,
        BlueTeam2 = 5,
        BlueTeam3 = 6
    }

    /// <summary>
    /// Field score type
    /// </summary>
    public enum ScoreField : int
    {
        RedLapCount = 0,
        BlueLapCount = 4,
        RedTeam1LapCount = 8,
        RedTeam2LapCount = 12,
        RedTeam3LapCount = 16,
        BlueTeam1LapCount = 20,
        BlueTeam2LapCount = 24,
        BlueTeam3LapCount = 28,
        RedBall1OverCount = 38,
        RedBall1UnderCount = 42,
        BlueBall1OverCount = 46,
        BlueBall1UnderCount = 50,
        RedBall2OverCount = 54,
        RedBall2UnderCount = 58,
        BlueBall2OverCount = 62,
        BlueBall2UnderCount = 66,
        RedTeam1HybridLapCount = 70,
        RedTeam2HybridLapCount = 72,
        RedTeam3HybridLapCount = 74,
        BlueTeam1HybridLapCount = 76,
        BlueTeam2HybridLapCount = 78,
        BlueTeam3HybridLapCount = 80,
        RedBall1CanScore = 82,
        RedBall2CanScore = 83,
        BlueBall1CanScore = 84,
        BlueBall2CanScore = 85,
        RedTeam1CanScore = 86,
        RedTeam2CanScore = 87,
        RedTeam3CanScore = 88,
        BlueTeam1CanScore = 89,
        BlueTeam2CanScore = 90,
        BlueTeam3CanScore = 91,
        ManualBlueScore = 92,
        ManualRedScore = 96,
        RedBall1HybridBonus = 100,
        RedBall2HybridBonus = 101,
        BlueBall1HybridBonus = 102,
        BlueBall2HybridBonus = 103,
        AutoRedTeam1LapCount = 104,
        AutoRedTeam2LapCount = 108,
        AutoRedTeam3LapCount = 112,
        AutoBlueTeam1LapCount = 116,
        AutoBlueTeam2LapCount = 120,
        AutoBlueTeam3LapCount = 124,
        AutoRedTeam1CanScore = 128,
        AutoRedTeam2CanScore = 129,
        AutoRedTeam3CanScore = 130,
        AutoBlueTeam1CanScore = 131,
        AutoBlueTeam2CanScore = 132,
        AutoBlueTeam3CanScore = 133,
        UseAutoLapSystem = 134
    }

    

    /// <summary>
    /// Match Active Light State
    /// </summary>
    public enum MatchActiveLightState
    {
        Off=0,
        Steady=1,
        Flash=2
    }
}
