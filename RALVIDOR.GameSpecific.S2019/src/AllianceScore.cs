using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// The stored score of one alliance for one 2019 match: the cargo ship, the two rockets, the three robots,
    /// the ranking points and the fouls. Nested objects exist from construction.
    /// </summary>
    public class AllianceScore
    {
        /// <summary>
        /// The eight cargo ship bays: what was placed before the match (bays 1-3 and 6-8) and what was scored.
        /// </summary>
        public class CargoShipType
        {
            public BayPreMatchType Bay1PreMatch { get; set; }
            public BayPreMatchType Bay2PreMatch { get; set; }
            public BayPreMatchType Bay3PreMatch { get; set; }
            public BayPreMatchType Bay6PreMatch { get; set; }
            public BayPreMatchType Bay7PreMatch { get; set; }
            public BayPreMatchType Bay8PreMatch { get; set; }
            public BayScoringType Bay1 { get; set; }
            public BayScoringType Bay2 { get; set; }
            public BayScoringType Bay3 { get; set; }
            public BayScoringType Bay4 { get; set; }
            public BayScoringType Bay5 { get; set; }
            public BayScoringType Bay6 { get; set; }
            public BayScoringType Bay7 { get; set; }
            public BayScoringType Bay8 { get; set; }
        }

        /// <summary>
        /// The six bays of one rocket and whether the rocket was completed.
        /// </summary>
        public class RocketType
        {
            public BayScoringType TopLeft { get; set; }
            public BayScoringType TopRight { get; set; }
            public BayScoringType MidLeft { get; set; }
            public BayScoringType MidRight { get; set; }
            public BayScoringType LowLeft { get; set; }
            public BayScoringType LowRight { get; set; }
            public bool Completed { get; set; }
        }

        /// <summary>
        /// Entries of one robot: starting HAB level, HAB line crossing and end-game climb (as entered and as it
        /// counts).
        /// </summary>
        public class RobotType
        {
            public RobotPreMatchLevelType PreMatchLevel { get; set; }
            public RobotHabLineType HabLine { get; set; }
            public EndGameType EndGameEntry { get; set; }
            public EndGameType EndGameEffective { get; set; }
        }

        public CargoShipType CargoShip { get; set; } = new CargoShipType();
        public RocketType RocketScoringSide { get; set; } = new RocketType();
        public RocketType RocketFarSide { get; set; } = new RocketType();
        public RobotType Robot1 { get; set; } = new RobotType();
        public RobotType Robot2 { get; set; } = new RobotType();
        public RobotType Robot3 { get; set; } = new RobotType();
        public bool CompletedRocketRankingPointAchieved { get; set; }
        public bool RocketTouchRpViaViolation { get; set; }
        public bool RemovePiecesRpViaViolation { get; set; }
        public bool HABDockingRankingPointAchieved { get; set; }
        public int FoulCount { get; set; }
        public int TechFoulCount { get; set; }
        public int AdjustPoints { get; set; }
        public int TotalPoints { get; set; }
    }
}
