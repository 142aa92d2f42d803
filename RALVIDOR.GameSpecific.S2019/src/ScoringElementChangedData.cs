using RALVIDOR.GameSpecific.S2019.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Game specific piece of post match data to honor all possible data that's possible to score.
    /// </summary>
    [DataContract]
    public class ScoringElementChangedData
    {
        /// <summary>
        /// What scoring element has changed
        /// </summary>
        [DataMember(Name = "P1")]
        public ScoringElementChangeType ScoringElementChanged { get; set; }

        /// <summary>
        /// Toggle whether or not a alliance has completed prematch returns a true or false
        /// </summary>
        [DataMember(Name = "P2")]
        public bool Scoring_PreMatchComplete { get; set; }
        /// <summary>
        /// Toggle whether or not a alliance has completed sandstorm returns a true or false
        /// </summary>
        [DataMember(Name = "P3")]
        public bool Scoring_SandstormComplete { get; set; }
        /// <summary>
        /// Toggle whether or not a alliance has completed teleop returns a true or false
        /// </summary>
        [DataMember(Name = "P4")]
        public bool Scoring_TeleopComplete { get; set; }

        /// <summary>
        /// Gets or sets the level that robot 1 started at within the PreMatch Level
        /// </summary>
        [DataMember(Name = "P5")]
        public RobotPreMatchLevelType PreMatchLevel_Robot1 { get; set; }
        /// <summary>
        /// Gets or sets the level that robot 2 started at within the PreMatch Level
        /// </summary>
        [DataMember(Name = "P6")]
        public RobotPreMatchLevelType PreMatchLevel_Robot2 { get; set; }
        /// <summary>
        /// Gets or sets the level that robot 3 started at within the PreMatch Level
        /// </summary>
        [DataMember(Name = "P7")]
        public RobotPreMatchLevelType PreMatchLevel_Robot3 { get; set; }

        /// <summary>
        /// Which line did robot 1 cross at the end of the match, None, Any, Level3.
        /// </summary>
        [DataMember(Name = "P8")]
        public RobotHabLineType HabLine_Robot1 { get; set; }
        /// <summary>
        /// Which line did robot 2 cross at the end of the match, None, Any, Level3.
        /// </summary>
        [DataMember(Name = "P9")]
        public RobotHabLineType HabLine_Robot2 { get; set; }
        /// <summary>
        /// Which line did robot 3 cross at the end of the match, None, Any, Level3.
        /// </summary>
        [DataMember(Name = "PA")]
        public RobotHabLineType HabLine_Robot3 { get; set; }

        /// <summary>
        /// What did robot 1 achieve EndGame, None, Park, Climb and Assist.
        /// From just the scorer all three have to be submitted for effectiveness to be entered.
        /// </summary>
        [DataMember(Name = "PB")]
        public EndGameType EndGame_Robot1 { get; set; }
        /// <summary>
        /// What did robot 2 achieve EndGame, None, Park, Climb and Assist.
        /// From just the scorer all three have to be submitted for effectiveness to be entered.
        /// </summary>
        [DataMember(Name = "PC")]
        public EndGameType EndGame_Robot2 { get; set; }
        /// <summary>
        /// What did robot 3 achieve EndGame, None, Park, Climb and Assist.
        /// From just the scorer all three have to be submitted for effectiveness to be entered.
        /// </summary>
        [DataMember(Name = "PD")]
        public EndGameType EndGame_Robot3 { get; set; }

        /// <summary>
        /// Get or set the top left score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PE")]
        public BayScoringType Rocket_ScoreSide_TopLeft { get; set; }
        /// <summary>
        /// Get or set the top right score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PF")]
        public BayScoringType Rocket_ScoreSide_TopRight { get; set; }
        /// <summary>
        /// Get or set the mid left score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PG")]
        public BayScoringType Rocket_ScoreSide_MidLeft { get; set; }
        /// <summary>
        /// Get or set the mid right score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PH")]
        public BayScoringType Rocket_ScoreSide_MidRight { get; set; }
        /// <summary>
        /// Get or set the low left score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PI")]
        public BayScoringType Rocket_ScoreSide_LowLeft { get; set; }
        /// <summary>
        /// Get or set the low right score for the scoring side rocket
        /// </summary>
        [DataMember(Name = "PJ")]
        public BayScoringType Rocket_ScoreSide_LowRight { get; set; }

        /// <summary>
        /// Get or set the top left score for the far side rocket
        /// </summary>
        [DataMember(Name = "PK")]
        public BayScoringType Rocket_FarSide_TopLeft { get; set; }
        /// <summary>
        /// Get or set the top right score for the far side rocket
        /// </summary>
        [DataMember(Name = "PL")]
        public BayScoringType Rocket_FarSide_TopRight { get; set; }
        /// <summary>
        /// Get or set the mid left score for the far side rocket
        /// </summary>
        [DataMember(Name = "PM")]
        public BayScoringType Rocket_FarSide_MidLeft { get; set; }
        /// <summary>
        /// Get or set the mid right score for the far side rocket
        /// </summary>
        [DataMember(Name = "PN")]
        public BayScoringType Rocket_FarSide_MidRight { get; set; }
        /// <summary>
        /// Get or set the low left score for the far side rocket
        /// </summary>
        [DataMember(Name = "PO")]
        public BayScoringType Rocket_FarSide_LowLeft { get; set; }
        /// <summary>
        /// Get or set the low right score for the far side rocket
        /// </summary>
        [DataMember(Name = "PP")]
        public BayScoringType Rocket_FarSide_LowRight { get; set; }

        /// <summary>
        /// Did the calc work out that the score side was complete
        /// </summary>
        [DataMember(Name = "PQ")]
        public bool Rocket_ScoreSide_Complete { get; set; }
        /// <summary>
        /// Did the calc work out that the far side was complete
        /// </summary>
        [DataMember(Name = "PR")]
        public bool Rocket_FarSide_Complete { get; set; }

        /// <summary>
        /// Get or set the score for cargo ship bay 1
        /// </summary>
        [DataMember(Name = "PS")]
        public BayScoringType CargoShip_Bay1 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 2
        /// </summary>
        [DataMember(Name = "PT")]
        public BayScoringType CargoShip_Bay2 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 3
        /// </summary>
        [DataMember(Name = "PU")]
        public BayScoringType CargoShip_Bay3 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 4
        /// </summary>
        [DataMember(Name = "PV")]
        public BayScoringType CargoShip_Bay4 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 5
        /// </summary>
        [DataMember(Name = "PW")]
        public BayScoringType CargoShip_Bay5 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 6
        /// </summary>
        [DataMember(Name = "PX")]
        public BayScoringType CargoShip_Bay6 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 7
        /// </summary>
        [DataMember(Name = "PY")]
        public BayScoringType CargoShip_Bay7 { get; set; }
        /// <summary>
        /// Get or set the score for cargo ship bay 8
        /// </summary>
        [DataMember(Name = "PZ")]
        public BayScoringType CargoShip_Bay8 { get; set; }

        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAA")]
        public BayPreMatchType CargoShip_PreMatch_Bay1 { get; set; }
        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAB")]
        public BayPreMatchType CargoShip_PreMatch_Bay2 { get; set; }
        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAC")]
        public BayPreMatchType CargoShip_PreMatch_Bay3 { get; set; }
        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAD")]
        public BayPreMatchType CargoShip_PreMatch_Bay6 { get; set; }
        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAE")]
        public BayPreMatchType CargoShip_PreMatch_Bay7 { get; set; }
        /// <summary>
        /// Where they starting on the hatchpanel for prematch
        /// </summary>
        [DataMember(Name = "PAF")]
        public BayPreMatchType CargoShip_PreMatch_Bay8 { get; set; }

        /// <summary>
        /// This is a toggle where if turned to true magnets are turned on and sandstorm is starting.
        /// </summary>
        [DataMember(Name = "PAG")]
        public bool Scoring_SandstormMotorOn { get; set; }
        /// <summary>
        /// This is a toggle where if turned to true magnets are still on and sandstorm is ending
        /// if false.
        /// </summary>
        [DataMember(Name = "PAH")]
        public bool Scoring_MagnetsOn { get; set; }

        /// <summary>
        /// True for can the alliance has achived the rp due to rocket touch violation
        /// </summary>
        [DataMember(Name = "PAI")]
        public bool Scoring_RpViaViolation_RocketTouch { get; set; }

        /// <summary>
        /// True for can the alliance has achived the rp due to removing pieces violation
        /// </summary>
        [DataMember(Name = "PAJ")]
        public bool Scoring_RpViaViolation_RemovePieces { get; set; }

        /// <summary>
        /// During the match, referee has made an entry for the endgame (typically used to double check within the async transfer)
        /// Not typically used
        /// </summary>
        [DataMember(Name = "PAK")]
        public EndGameType EndGame_Robot1_Referee { get; set; }
        /// <summary>
        /// During the match, referee has made an entry for the endgame (typically used to double check within the async transfer)
        /// Not typically used
        /// </summary>
        [DataMember(Name = "PAL")]
        public EndGameType EndGame_Robot2_Referee { get; set; }
        /// <summary>
        /// During the match, referee has made an entry for the endgame (typically used to double check within the async transfer)
        /// Not typically used
        /// </summary>
        [DataMember(Name = "PAM")]
        public EndGameType EndGame_Robot3_Referee { get; set; }
    }
}
