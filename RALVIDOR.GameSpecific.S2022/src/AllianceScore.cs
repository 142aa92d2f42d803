using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// The stored score of one alliance for one match: the referee entries and the points the
    /// alliance calculator derived from them. Nested objects exist from construction, so a new
    /// (empty) score can be read without null checks.
    /// </summary>
    public class AllianceScore
    {
        /// <summary>
        /// Entries of one robot: auto taxi and hangar rung.
        /// </summary>
        public class RobotType
        {
            public RobotAutoLineType AutoLine { get; set; }
            public RobotEndGameType EndgameEntry { get; set; }
        }

        public RobotType Robot1 { get; set; } = new RobotType();
        public RobotType Robot2 { get; set; } = new RobotType();
        public RobotType Robot3 { get; set; } = new RobotType();

        /// <summary>
        /// Cargo counted per hub exit in auto, in teleop, and for the whole match.
        /// </summary>
        public HubCargoCounts AutoCargo { get; set; } = new HubCargoCounts();
        public HubCargoCounts TeleopCargo { get; set; } = new HubCargoCounts();
        public HubCargoCounts MatchCargoCounts { get; set; } = new HubCargoCounts();

        /// <summary>
        /// Scored cargo per period and hub, as entered or confirmed by the referees.
        /// </summary>
        public int Auto_Cargo_Lower_Total { get; set; }
        public int Auto_Cargo_Upper_Total { get; set; }
        public int Teleop_Cargo_Lower_Total { get; set; }
        public int Teleop_Cargo_Upper_Total { get; set; }

        public int AutoPoints { get; set; }
        public int AutoTaxiPoints { get; set; }
        public int AutoCargoPoints { get; set; }
        public bool AutoCargoAchieved { get; set; }

        public int TeleopPoints { get; set; }
        public int TeleopCargoPoints { get; set; }

        /// <summary>
        /// Hangar points of the three robots.
        /// </summary>
        public int EndgamePoints { get; set; }

        public bool CargoBonusRankingPointAchieved { get; set; }
        public bool HangarBonusRankingPointAchieved { get; set; }

        public int FoulCount { get; set; }
        public int TechFoulCount { get; set; }

        /// <summary>
        /// Points this alliance received for the other alliance's fouls.
        /// </summary>
        public int FoulPoints { get; set; }

        public int AdjustPoints { get; set; }
        public int TotalPoints { get; set; }
    }
}
